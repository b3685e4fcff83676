/*
 * Holds the building catalogue and shared build, audio, animation and legendary defaults as a
 * Unity ScriptableObject asset, set in the inspector and read through getter-only properties. The
 * lookups scan buildingInfos, the WeightedPrefabs of one building or buildingValuePoints in order
 * and return the first match, so with duplicate types, names or values the earlier entry wins. The
 * filter methods build a new list on each call, while GetAllBuildings and the list properties hand
 * out the serialized collections themselves. GetPointsQuality turns a score measured against a
 * budget into a configured quality tier.
 */
using System.Collections.Generic;
using MyBox;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
	/// <summary>
	/// Fields are private and serialized, and the properties below have no setters, so runtime code
	/// can read the asset's values but cannot reassign the fields.
	/// </summary>
	[CreateAssetMenu(fileName = "Buildings", menuName = "TerraScape/Buildings/Buildings", order = 1)]
	public class Buildings : ScriptableObject
	{
		[Header("Default Settings")]
		[SerializeField]
		private Sprite defaultImage;

		[SerializeField]
		private GameObject demolitionVfx;

		[SerializeField]
		private AudioClip buildSfx;

		[SerializeField]
		private AudioClip buildSfxDenied;

		[SerializeField]
		private AudioClip upgradeSfx;

		[SerializeField]
		private GameObject otherPlayerBuildVfx;

		[SerializeField]
		private Sprite upgradeIcon;

		[Header("Buildings")]
		[SerializeField]
		[ArrayElementTitle(new string[] { "buildingName", "buildingType", "mainBuildingInDeck" })]
		private Building[] buildingInfos;

		[SerializeField]
		[ArrayElementTitle("buildingValue")]
		private List<BuildingValuePoints> buildingValuePoints = new List<BuildingValuePoints>();

		[SerializeField]
		[ArrayElementTitle(new string[] { "pointsQuality", "percentage" })]
		private List<BuildingPointQuality> buildingPointsQualities = new List<BuildingPointQuality>();

		[Header("Build & Demolition")]
		[SerializeField]
		private HexCellBiome demolitionBiomeType = HexCellBiome.dirt;

		[SerializeField]
		private float buildSfxVolumeScale = 1f;

		[SerializeField]
		private float upgradeSfxVolumeScale = 1f;

		[Header("Keep")]
		[SerializeField]
		[Tooltip("The 'size' of the keep in range (0 -> 1hex, 1 -> 7hex")]
		[Range(0f, 1f)]
		private int keepBuildingRange = 1;

		[SerializeField]
		private string upgradeLoca = "";

		[SerializeField]
		[FormerlySerializedAs("keepUpgradeZoomLevel")]
		private float focusZoomLevel = 0.85f;

		[Header("Animation")]
		[SerializeField]
		[Tooltip("The initial wait time until the animations will start to create some randomness especially when placing buildings quick or loading.")]
		private Vector2 animationStartDelay = new Vector2(0f, 4f);

		[SerializeField]
		private float animationAudioDistance = 500f;

		[Header("Unlock")]
		[SerializeField]
		private string metaRewardUnlockLocaTooltip = "metareward_buildingvariant";

		[Header("Legendaries")]
		[SerializeField]
		private float legendarySpawnFeatureRewardDelaySec = 0.1f;

		[SerializeField]
		private float legendarySpawnFeatureRewardDelayStepSec = 0.1f;

		public Sprite DefaultImage
		{
			get
			{
				return defaultImage;
			}
		}

		/// <summary>
		/// Returns the serialized list itself, so changes made by a caller are seen by every other
		/// reader of this asset.
		/// </summary>
		public List<BuildingValuePoints> BuildingValuePoints
		{
			get
			{
				return buildingValuePoints;
			}
		}

		public List<BuildingPointQuality> BuildingPointsQualities
		{
			get
			{
				return buildingPointsQualities;
			}
		}

		public HexCellBiome DemolitionBiomeType
		{
			get
			{
				return demolitionBiomeType;
			}
		}

		public GameObject DemolitionVfx
		{
			get
			{
				return demolitionVfx;
			}
		}

		public AudioClip BuildSfx
		{
			get
			{
				return buildSfx;
			}
		}

		public AudioClip BuildSfxDenied
		{
			get
			{
				return buildSfxDenied;
			}
		}

		public float BuildSfxVolumeScale
		{
			get
			{
				return buildSfxVolumeScale;
			}
		}

		public AudioClip UpgradeSfx
		{
			get
			{
				return upgradeSfx;
			}
		}

		public float UpgradeSfxVolumeScale
		{
			get
			{
				return upgradeSfxVolumeScale;
			}
		}

		public GameObject OtherPlayerBuildVfx
		{
			get
			{
				return otherPlayerBuildVfx;
			}
		}

		public int KeepBuildingRange
		{
			get
			{
				return keepBuildingRange;
			}
		}

		public string UpgradeLoca
		{
			get
			{
				return upgradeLoca;
			}
		}

		public Sprite UpgradeIcon
		{
			get
			{
				return upgradeIcon;
			}
		}

		public float FocusZoomLevel
		{
			get
			{
				return focusZoomLevel;
			}
		}

		public Vector2 AnimationStartDelay
		{
			get
			{
				return animationStartDelay;
			}
		}

		public float AnimationAudioDistance
		{
			get
			{
				return animationAudioDistance;
			}
		}

		public string MetaRewardUnlockTooltipLocaID
		{
			get
			{
				return metaRewardUnlockLocaTooltip;
			}
		}

		public float LegendarySpawnFeatureRewardDelaySec
		{
			get
			{
				return legendarySpawnFeatureRewardDelaySec;
			}
		}

		public float LegendarySpawnFeatureRewardDelayStepSec
		{
			get
			{
				return legendarySpawnFeatureRewardDelayStepSec;
			}
		}

		private void OnValidate()
		{
			// Unity calls OnValidate in the editor after values change or the asset loads; each
			// Building runs its own checks in array order.
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				buildingInfos[i].OnValidate();
			}
		}

		public void CreateInfluenceTables()
		{
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				buildingInfos[i].CreateInfluenceTables();
			}
		}

		public Building[] GetAllBuildings()
		{
			return buildingInfos;
		}

		public List<Building> GetAllSandboxBuildings()
		{
			// Keeps buildings flagged AvailableInSandbox, in catalogue order, in a fresh list that
			// callers can change without touching buildingInfos.
			List<Building> list = new List<Building>();
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				if (buildingInfos[i].AvailableInSandbox)
				{
					list.Add(buildingInfos[i]);
				}
			}
			return list;
		}

		public List<Building> GetAllBuildingsExceptKeep()
		{
			List<Building> list = new List<Building>();
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				if (buildingInfos[i].BuildingType != BuildingType.Keep)
				{
					list.Add(buildingInfos[i]);
				}
			}
			return list;
		}

		public List<Building> GetAllBuildingsWithoutDeck()
		{
			List<Building> list = new List<Building>();
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				// Keeps buildings whose MainBuildingInDeck reports IsNotSet;
				// GetBuildingsByDeckType handles the query for one given deck.
				if (buildingInfos[i].MainBuildingInDeck.IsNotSet())
				{
					list.Add(buildingInfos[i]);
				}
			}
			return list;
		}

		public List<Building> GetAllBuildingsExceptKeepWithoutDeck()
		{
			List<Building> list = new List<Building>();
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				// Both filters at once: not the Keep, and MainBuildingInDeck not set.
				if (buildingInfos[i].BuildingType != BuildingType.Keep && buildingInfos[i].MainBuildingInDeck.IsNotSet())
				{
					list.Add(buildingInfos[i]);
				}
			}
			return list;
		}

		public Building GetBuildingByType(BuildingType type)
		{
			// First building with a matching BuildingType wins; null when none matches.
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				if (buildingInfos[i].BuildingType == type)
				{
					return buildingInfos[i];
				}
			}
			return null;
		}

		public LegendaryBuilding GetLegendaryBuildingByType(BuildingType type, LegendaryBuildingType legendaryType)
		{
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				// Stops at the first building of this type and returns that building's own
				// legendary lookup even when it is null; later entries of the same type are not
				// tried.
				if (buildingInfos[i].BuildingType == type && buildingInfos[i] != null)
				{
					return buildingInfos[i].GetLegendaryBuildingByType(legendaryType);
				}
			}
			return null;
		}

		public Building.WeightedPrefab? GetBuildingVariantByUnlockID(BuildingType type, string id)
		{
			// Returns null both when the building type is missing and when no variant carries this
			// UnlockID; the first matching variant wins.
			Building building = GetBuildingByType(type);
			if (building != null)
			{
				for (int i = 0; i < building.WeightedPrefabs.Count; i++)
				{
					if (building.WeightedPrefabs[i].UnlockID == id)
					{
						return building.WeightedPrefabs[i];
					}
				}
			}
			return null;
		}

		public Building.WeightedPrefab? GetBuildingVariantByID(BuildingType type, string id)
		{
			// Same as the unlock-ID lookup but compares the variant's ID field.
			Building building = GetBuildingByType(type);
			if (building != null)
			{
				for (int i = 0; i < building.WeightedPrefabs.Count; i++)
				{
					if (building.WeightedPrefabs[i].ID == id)
					{
						return building.WeightedPrefabs[i];
					}
				}
			}
			return null;
		}

		public Building.WeightedPrefab GetBuildingVariant(BuildingType type, BuildingVariant variant)
		{
			// Unlike the two ID lookups, a miss yields default(WeightedPrefab) rather than null,
			// so callers cannot tell a miss apart by nullability.
			Building building = GetBuildingByType(type);
			if (building != null)
			{
				for (int i = 0; i < building.WeightedPrefabs.Count; i++)
				{
					if (building.WeightedPrefabs[i].buildingVariant == variant)
					{
						return building.WeightedPrefabs[i];
					}
				}
			}
			return default(Building.WeightedPrefab);
		}

		public Building.WeightedPrefab GetBuildingVariantByName(string buildingName, string variantName)
		{
			// Building name is matched case-sensitively; the variant is matched by prefabName, and
			// any miss yields default(WeightedPrefab).
			Building building = GetBuildingByName(buildingName);
			if (building != null)
			{
				for (int i = 0; i < building.WeightedPrefabs.Count; i++)
				{
					if (building.WeightedPrefabs[i].prefabName == variantName)
					{
						return building.WeightedPrefabs[i];
					}
				}
			}
			return default(Building.WeightedPrefab);
		}

		public Building GetBuildingByName(string name, bool caseSensitive = true)
		{
			// With caseSensitive, string.Equals compares ordinally; otherwise both sides are
			// lowered with the current culture. A null name matches nothing in the first mode, and
			// in the second name.ToLower() throws.
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				if (caseSensitive && buildingInfos[i].BuildingName.Equals(name))
				{
					return buildingInfos[i];
				}
				if (!caseSensitive && buildingInfos[i].BuildingName.ToLower().Equals(name.ToLower()))
				{
					return buildingInfos[i];
				}
			}
			return null;
		}

		public int GetPointsByBuildingValue(BuildingValue buildingValue)
		{
			// Goes through the property, which returns the same list as the field; 0 when no row
			// has this buildingValue.
			for (int i = 0; i < BuildingValuePoints.Count; i++)
			{
				if (BuildingValuePoints[i].buildingValue == buildingValue)
				{
					return BuildingValuePoints[i].points;
				}
			}
			return 0;
		}

		public int GetRecyclePointsByBuildingValue(BuildingValue buildingValue)
		{
			// Same scan as GetPointsByBuildingValue, returning recyclePoints; 0 when no row
			// matches.
			for (int i = 0; i < BuildingValuePoints.Count; i++)
			{
				if (BuildingValuePoints[i].buildingValue == buildingValue)
				{
					return BuildingValuePoints[i].recyclePoints;
				}
			}
			return 0;
		}

		public int GetPenaltyByBuildingValue(BuildingValue buildingValue)
		{
			// Same scan again, returning penalty; 0 when no row matches.
			for (int i = 0; i < BuildingValuePoints.Count; i++)
			{
				if (BuildingValuePoints[i].buildingValue == buildingValue)
				{
					return BuildingValuePoints[i].penalty;
				}
			}
			return 0;
		}

		public int GetPointsByBuildingType(BuildingType type)
		{
			// Expects the type to be in the catalogue: GetBuildingByType returns null otherwise
			// and reading BuildingValue then throws NullReferenceException.
			return GetPointsByBuildingValue(GetBuildingByType(type).BuildingValue);
		}

		public PointsQuality GetPointsQuality(int points, int pointsBudget)
		{
			// Starts at Wood, or BurntWood for a negative score; a positive budget may then
			// replace it with a configured tier.
			PointsQuality result = PointsQuality.Wood;
			if (points < 0)
			{
				result = PointsQuality.BurntWood;
			}
			if (pointsBudget > 0)
			{
				// points * 100 / pointsBudget is integer division, truncated toward zero before it
				// becomes a float. Example: points 45 and budget 60 give 4500 / 60 = 75; points
				// -10 give -1000 / 60 = -16.
				float percentage = points * 100 / pointsBudget;
				int reachedPercentage = 0;
				for (int i = 0; i < buildingPointsQualities.Count; i++)
				{
					BuildingPointQuality buildingPointQuality = buildingPointsQualities[i];
					// Keeps the highest threshold not above the percentage. With thresholds 25,
					// 50, 75 and 100 and percentage 75 the 75 entry wins; at -16 none passes and
					// BurntWood stays. On equal thresholds the earlier entry is kept because the
					// second test is strict.
					if (buildingPointQuality.percentage <= percentage && buildingPointQuality.percentage > reachedPercentage)
					{
						reachedPercentage = buildingPointQuality.percentage;
						result = buildingPointQuality.pointsQuality;
					}
				}
			}
			return result;
		}

		public List<Building> GetBuildingsByDeckType(DeckType deckType)
		{
			List<Building> list = new List<Building>();
			for (int i = 0; i < buildingInfos.Length; i++)
			{
				// Exact match on MainBuildingInDeck, collected into a new list per call.
				if (buildingInfos[i].MainBuildingInDeck == deckType)
				{
					list.Add(buildingInfos[i]);
				}
			}
			return list;
		}
	}
}
