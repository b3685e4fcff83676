/*
 * Describes a merged building: a formation of one center and several outer hex slots, each empty,
 * a building type or a blocker feature, plus weighted prefab variants, rewards, audio and
 * highlight settings. GetRotatedFormations supplies every rotation of the formation and, when
 * allowed, of a separately authored mirrored formation; the contain and list helpers report which
 * types the unrotated formation uses. OnValidate tidies editor data by giving each prefab entry an
 * ID and a readable name and by labeling every formation slot. WeightedMBPrefab is a struct, so
 * list entries are copied out, changed and written back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MyBox;
using UnityEngine.Serialization;
using TerraScape.Utilities;
using TerraScape.Objectives;

namespace TerraScape.Configs
{
    [Serializable]
    public class MergedBuilding
    {
        [Header("Merged Building")]
        [SerializeField]
        private MergedBuildingType mergedBuildingType;
        [SerializeField]
        private string mergedBuildingName = "";
        [SerializeField]
        private string mergedBuildingLoca = "";
        [SerializeField]
        private List<WeightedMBPrefab> prefabs = new();
        [SerializeField]
        private Sprite image;
        [SerializeField]
        private Sprite bakedImage;

        [Header("Balancing / Rewards")]
        [SerializeField]
        private int pointsReward;
        [SerializeField]
        private List<CardStack> extraCardReward = new();
        [SerializeField]
        private List<BuildingStack> buildingReward = new();
        [SerializeField]
        private RangeReward rangeReward;
        [SerializeField, Tooltip("Configure negative (e.g. -20)")]
        private int demolitionPenalty;

        [Header("Build")]
        [SerializeField]
        private bool useSpecialSound;
        [SerializeField, ConditionalField("useSpecialSound")]
        private AudioClip specialSound;
        [SerializeField]
        private HexCellBiome changedMapBiome;
        [SerializeField]
        private HexCellTransition terraceTransitionTye = HexCellTransition.TerraceWood;
        // Note: BiomeOverride defined in Building
        [SerializeField]
        private bool adjustTerrainHeight = true; //we do not want this for special things like cliffcovers

        [Header("Buildings/Formation")]
        [SerializeField, Tooltip("Oder of outer buildings: NE, E, SE, SW, W, NW - leave empty if merged buildings has fever tha 7 buildings")]
        private MergedBuildingFormation formation;
        // (NE, E, SE, SW, W, NW) - leave whole array empty if merged buildings default formation works fine for you
        [SerializeField, FormerlySerializedAs("canBeMirrored")
            , Tooltip("!! This means that the formation can be mirrored! Keep in mind, that the building is rotated, to fit to the formation! This works only correctly when the building is symmetric")]
        private bool formationCanBeMirrored;

        [Header("Buildings/Formation"), SerializeField, ConditionalField("formationCanBeMirrored"), Tooltip("Oder of outer buildings: NE, E, SE, SW, W, NW - leave empty if merged buildings has fever tha 7 buildings")]
        private MergedBuildingFormation mirroredFormation;

        [Header("Audio")]
        [SerializeField]
        private AudioClip mergeClip;
        [SerializeField]
        private AudioClip ambientClip;
        [SerializeField]
        private float ambientVolume = 1;

        [Header("Unlocks")]
        [SerializeField, FormerlySerializedAs("unlockID")]
        private string glossaryUnlockID = string.Empty;

        [Header("Highlight")]
        [SerializeField]
        private Texture2D decalHighlightTexture;
        [SerializeField]
        private Color decalHighlightColor = Color.white;

        public string MergedBuildingName => mergedBuildingName;
        public MergedBuildingType MergedBuildingType => mergedBuildingType;
        public string MergedBuildingLoca => mergedBuildingLoca;
        public List<WeightedMBPrefab> WeightedPrefabs => prefabs;
        public Sprite Image => image;
        public Sprite BakedImage => bakedImage;
        public int PointsReward => pointsReward;
        public List<CardStack> ExtraCardReward => extraCardReward;
        public List<BuildingStack> BuildingReward => buildingReward;
        public RangeReward RangeReward => rangeReward;
        public int DemolitionPenalty => demolitionPenalty;
        public bool UseSpecialSound => useSpecialSound;
        public AudioClip SpecialSound => specialSound;
        public HexCellBiome ChangedMapBiome => changedMapBiome;
        public HexCellTransition TerraceTransitionTye => terraceTransitionTye;
        public bool AdjustTerrainHeight => adjustTerrainHeight;
        public MergedBuildingFormation Formation => formation;
        public bool FormationCanBeMirrored => formationCanBeMirrored;
        public MergedBuildingFormation MirroredFormation => mirroredFormation;
        public string GlossaryUnlockID => glossaryUnlockID;
        public AudioClip MergeClip => mergeClip;
        public AudioClip AmbientClip => ambientClip;
        public float AmbientVolume => ambientVolume;

        public Texture2D DecalHighlightTexture => decalHighlightTexture;
        public Color DecalHighlightColor => decalHighlightColor;

        // this could be "string.Empty" on default, so this should be use in cases
        // when we need a loca, that is not empty
        private string _tooltipLoca = string.Empty;
        /// <summary>
        /// Rebuilt on every read from the trimmed loca key plus the shared tooltip suffix.
        /// </summary>
        public string TooltipLoca => MergedBuildingLoca.Trim() + Helper.tooltipAppendix;
        /// <summary>
        /// Built on the first read and then kept, so later changes to the loca key are not picked
        /// up. If the built text is itself empty, it is rebuilt on each read.
        /// </summary>
        public string TooltipLocaCached
        {
            get
            {
                if (_tooltipLoca == string.Empty)
                {
                    _tooltipLoca = MergedBuildingLoca.Trim() + Helper.tooltipAppendix;
                }

                return _tooltipLoca;
            }
        }

        /// <summary>
        /// Tab-ended direction labels in the same slot order as outerElements; OnValidate puts them
        /// in front of the slot names.
        /// </summary>
        private string[] outerFormationDirections = new[] { "NE\t", "E\t", "SE\t", "SW\t", "W\t", "NW\t" };
        /// <summary>
        /// This is a method on a plain serializable class, so Unity does not call it on its own; it
        /// runs when the owning object calls it, and it rewrites prefab entries and slot names in
        /// place.
        /// </summary>
        public void OnValidate()
        {
            for (int i = 0; i < WeightedPrefabs.Count; i++)
            {
                // This is a call for disaster, but we want to have a unique name per prefab for the validation, while we do not want to forgot about links.
                // There are cases, where we duplicate buildings ingame (when upgrading), which would lead to problems in this distinction.
                // to tackle, this, we basically create a unique prefab name from the guid (while that would not be required anymore). It is not as
                // nice for undo/redo operations of the game designer, but a after all a game designer is asking for quality of life, right?
                if (string.IsNullOrEmpty(prefabs[i].ID) || prefabs.Count >= 2 && i == prefabs.Count - 1 && prefabs[i].ID == prefabs[i - 1].ID)
                {
                    // An ID is regenerated when it is empty, or when the last entry has the same
                    // ID as the entry before it; other pairs of duplicates are not checked. SetID
                    // changes the copy that the indexer returned, so the result must be stored
                    // back.
                    prefabs[i] = prefabs[i].SetID();
                }

                // set name as prefab, because there must be a problem with that right now
                string name = WeightedPrefabs[i].GetPrefab().ToString().Replace("(UnityEngine.GameObject)", "").Trim();
                // Unity prints a GameObject as its name followed by "(UnityEngine.GameObject)", so
                // removing that text and trimming leaves the name. GetPrefab without an argument
                // gives the base prefab, not a seasonal override. The copy is changed and written
                // back because the entry is a struct.
                WeightedMBPrefab prefab = new WeightedMBPrefab(WeightedPrefabs[i]);
                prefab.prefabName = name;
                WeightedPrefabs[i] = prefab;
            }

            // set names for visibility while editing
            formation.centerElement.name = formation.centerElement.isEmpty ? "EMPTY" :
                                            formation.centerElement.isBlocker ? "Blocker: " + formation.centerElement.blockerType.ToString() :
                                            "Building: " + formation.centerElement.buildingType.ToString();

            // Each outer slot gets its direction label plus the same state text as the center;
            // e.g. a building in slot 1 becomes "E\tBuilding: " followed by its type.
            for (int e = 0; e < HexMetrics.maxNeighbors; e++)
            {

                formation.outerElements[e].name = outerFormationDirections[e] + (formation.outerElements[e].isEmpty ? "EMPTY" :
                                            formation.outerElements[e].isBlocker ? "Blocker: " + formation.outerElements[e].blockerType.ToString() :
                                            "Building: " + formation.outerElements[e].buildingType.ToString());
            }

            // The mirrored formation is labeled only when mirroring is enabled, which is also when
            // the inspector shows it.
            if (formationCanBeMirrored)
            {
                // set names for visibility while editing
                mirroredFormation.centerElement.name = mirroredFormation.centerElement.isEmpty ? "EMPTY" :
                                            mirroredFormation.centerElement.isBlocker ? "Blocker: " + mirroredFormation.centerElement.blockerType.ToString() :
                                            "Building: " + mirroredFormation.centerElement.buildingType.ToString();

                for (int e = 0; e < HexMetrics.maxNeighbors; e++)
                {

                    mirroredFormation.outerElements[e].name = outerFormationDirections[e] + (mirroredFormation.outerElements[e].isEmpty ? "EMPTY" :
                                                mirroredFormation.outerElements[e].isBlocker ? "Blocker: " + mirroredFormation.outerElements[e].blockerType.ToString() :
                                                "Building: " + mirroredFormation.outerElements[e].buildingType.ToString());
                }
            }
        }

        /// <summary>
        /// Looks only at the unrotated Formation, checking the center first, and returns on the
        /// first slot whose IsBuilding matches; MirroredFormation is not searched.
        /// </summary>
        public bool ContainsBuildingType(BuildingType building)
        {
            if (Formation.centerElement.IsBuilding(building))
            {
                return true;
            }

            for (int i = 0; i < HexMetrics.maxNeighbors; i++)
            {
                if (Formation.outerElements[i].IsBuilding(building))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same search as ContainsBuildingType, but uses IsBlocker on each slot.
        /// </summary>
        public bool ContainsBlockerType(HexCellFeature blocker)
        {
            if (Formation.centerElement.IsBlocker(blocker))
            {
                return true;
            }

            for (int i = 0; i < HexMetrics.maxNeighbors; i++)
            {
                if (Formation.outerElements[i].IsBlocker(blocker))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds one entry per HexDirection value in enum order, each followed by its mirrored
        /// counterpart when mirroring is allowed, so n directions give n or 2n candidates.
        /// </summary>
        public List<MergedBuildingFormation> GetRotatedFormations()
        {
            List<MergedBuildingFormation> list = new();
            foreach (HexDirection direction in Enum.GetValues(typeof(HexDirection)))
            {
                list.Add(GetRotatedFormation(direction));

                if (FormationCanBeMirrored)
                {
                    list.Add(GetRotatedFormation(direction, true));
                }
            }

            return list;
        }

        /// <summary>
        /// Only chooses the source formation and leaves the rotation to GetRotated; it does not
        /// check FormationCanBeMirrored itself.
        /// </summary>
        public MergedBuildingFormation GetRotatedFormation(HexDirection rotationDirection, bool mirrored = false)
        {
            if (mirrored)
            {
                return MirroredFormation.GetRotated(rotationDirection);
            }
            return Formation.GetRotated(rotationDirection);
        }

        /// <summary>
        /// Returns each valid building type once, center first and then the outer slots in order.
        /// The center needs no duplicate check because the list is still empty at that point. For
        /// example, center A with outer slots A, empty and B gives [A, B].
        /// </summary>
        public List<BuildingType> GetBuildingsInFormation()
        {
            List<BuildingType> buildingList = new();
            if (Formation.centerElement.IsValidBuilding())
            {
                buildingList.Add(formation.centerElement.buildingType);
            }

            for (int i = 0; i < HexMetrics.maxNeighbors; i++)
            {
                if (Formation.outerElements[i].IsValidBuilding() && !buildingList.Contains(Formation.outerElements[i].buildingType))
                {
                    buildingList.Add(Formation.outerElements[i].buildingType);
                }
            }

            return buildingList;
        }
        /// <summary>
        /// Works like GetBuildingsInFormation, but a blocker counts only if IsValidBlocker accepts
        /// it against the given list.
        /// </summary>
        public List<HexCellFeature> GetBlockersInFormation(List<HexCellFeature> validBlockersForMBFormations)
        {
            List<HexCellFeature> blockerList = new();
            if (Formation.centerElement.IsValidBlocker(validBlockersForMBFormations))
            {
                blockerList.Add(formation.centerElement.blockerType);
            }

            for (int i = 0; i < HexMetrics.maxNeighbors; i++)
            {
                if (Formation.outerElements[i].IsValidBlocker(validBlockersForMBFormations) && !blockerList.Contains(Formation.outerElements[i].blockerType))
                {
                    blockerList.Add(Formation.outerElements[i].blockerType);
                }
            }

            return blockerList;
        }

        /// <summary>
        /// Each index is added as many times as its weight, so weights 1 and 3 give [0, 1, 1, 1],
        /// and one entry of that list is drawn with Helper.RandomRange. With zero or one prefab, or
        /// with no positive weight, it returns 0 without drawing.
        /// </summary>
        public int GetRandomPrefabIndex()
        {
            List<int> weightedIndices = new();
            if (WeightedPrefabs.Count > 1)
            {
                for (int i = 0; i < WeightedPrefabs.Count; i++)
                {
                    for (int j= 0; j < WeightedPrefabs[i].weight; j++)
                    {
                        weightedIndices.Add(i);
                    }
                }

                if (weightedIndices.Count > 0)
                {
                    return weightedIndices[Helper.RandomRange(0, weightedIndices.Count)];
                }
            }

            return 0;
        }
    }

    [Serializable]
    public class MergedBuildingFormation
    {
        [SerializeField]
        public MergedBuildingFormationElement centerElement;

        [SerializeField, Tooltip("Oder: NE, E, SE, SW, W, NW - leave empty if merged buildings has fever than 7 buildings")]
        // (NE, E, SE, SW, W, NW) - leave array of default formation empty, if merged buildings works with default formation
        public MergedBuildingFormationElement[] outerElements = new MergedBuildingFormationElement[HexMetrics.maxNeighbors];

        /// <summary>
        /// Hidden from the inspector; neither constructor here sets it, so it keeps the enum's
        /// default unless something assigns it.
        /// </summary>
        [HideInInspector]
        public HexDirection rotation;

        /// <summary>
        /// Gives every slot its own empty element, so a new formation has no null slots.
        /// </summary>
        public MergedBuildingFormation()
        {
            centerElement = new MergedBuildingFormationElement();

            this.outerElements = new MergedBuildingFormationElement[HexMetrics.maxNeighbors];

            for (int i = 0; i < HexMetrics.maxNeighbors; i++)
            {
                outerElements[i] = new MergedBuildingFormationElement();
            }
        }

        /// <summary>
        /// Copies the array but not the elements, so both formations share the same element objects
        /// and renaming a slot in one also shows in the other. The rotation value is not copied.
        /// </summary>
        public MergedBuildingFormation(MergedBuildingFormation mergedBuildingFormation)
        {
            centerElement = mergedBuildingFormation.centerElement;
            outerElements = new MergedBuildingFormationElement[mergedBuildingFormation.outerElements.Length];
            for (int i = 0; i < mergedBuildingFormation.outerElements.Length; i++)
            {
                outerElements[i] = mergedBuildingFormation.outerElements[i];
            }
        }

        public override string ToString()
        {
            // Reads outer slots 0 to 5 by index, so it expects at least six outer elements.
            return $"Center: {centerElement.name} | {outerElements[0].name} | {outerElements[1].name} | {outerElements[2].name} | {outerElements[3].name} | {outerElements[4].name} | {outerElements[5].name}";
        }
    }

    /// <summary>
    /// A slot is in one of three states: empty (isEmpty), blocker (isBlocker with blockerType) or
    /// building (buildingType); the inspector shows only the field for the current state.
    /// </summary>
    [Serializable]
    public class MergedBuildingFormationElement
    {
        [ConditionalField(nameof(isEmpty), true), SerializeField]
        public bool isBlocker;

        [SerializeField, ConditionalField(true, nameof(IsNotEmptyAndBuilding))]
        public BuildingType buildingType;

        [SerializeField, ConditionalField(true, nameof(IsNotEmptyAndBlocker)), Tooltip("MUST be a blocker - does not work for features or water")]
        public HexCellFeature blockerType;

        [SerializeField, HideInInspector]
        public string name = "";
        [SerializeField]
        public bool isEmpty = true;

        // some function that the conditional field can use - strangely it does not work with "isEmpty" or "!isEmpty"
        private bool IsNotEmptyAndBuilding()
        {
            // Backs the ConditionalField on buildingType, so that field is shown only in the
            // building state.
            return !isEmpty && !isBlocker;
        }

        // some function that the conditional field can use - strangely it does not work with "isEmpty" or "!isEmpty"
        private bool IsNotEmptyAndBlocker()
        {
            // Backs the ConditionalField on blockerType, so that field is shown only in the
            // blocker state.
            return !isEmpty && isBlocker;
        }

        /// <summary>
        /// A new slot starts empty with NONE types and gets the same name OnValidate gives an empty
        /// slot.
        /// </summary>
        public MergedBuildingFormationElement()
        {
            name = "EMPTY";

            isEmpty = true;
            isBlocker = false;
            buildingType = BuildingType.NONE;
            blockerType = HexCellFeature.NONE;
        }

        /// <summary>
        /// Copies field by field, giving an independent element, unlike the formation copy
        /// constructor.
        /// </summary>
        public MergedBuildingFormationElement(MergedBuildingFormationElement element)
        {
            name = element.name;
            isEmpty = element.isEmpty;
            isBlocker = element.isBlocker;
            buildingType = element.buildingType;
            blockerType = element.blockerType;
        }
    }

    /// <summary>
    /// A value type: reading it from a list gives a copy, so any change must be assigned back to
    /// the list entry.
    /// </summary>
    [Serializable]
    public struct WeightedMBPrefab
    {
        [SerializeField]
        public string prefabName;

        [SerializeField]
        private GameObject prefab;

        /// <summary>
        /// GetRandomPrefabIndex uses this as a repeat count; the inspector limits it to 1..10, and
        /// a weight of 0 or less adds no entries.
        /// </summary>
        [SerializeField, Range(1, 10)]
        public int weight;

        [SerializeField]
        public Sprite overrideImage;

        [Header("USE MAP ONE OVERRIDE PER SPECIAL EVENT TYPE")]
        [SerializeField, ArrayElementTitle("seasonalEventType", "prefab")]
        public Building.SpecialEventPrefabOverride[] specialEventPrefabOverrides;

        /// <summary>
        /// id is read-only in the inspector and is filled by SetID, which OnValidate calls when the
        /// id is empty.
        /// </summary>
        [Header("Unlock")]
        [SerializeField, ReadOnly]
        private string id;
        [SerializeField]
        private bool isUnlockable;
        [SerializeField]
        private ObjectiveUnlockID unlockID;

        public string ID => id;

        /// <summary>
        /// For a non-default event, returns the prefab of the first override with that event type.
        /// DEFAULT, a null override array or no match gives the base prefab.
        /// </summary>
        public GameObject GetPrefab(SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            if (currentSeasonalEventType != SeasonalEventType.DEFAULT && specialEventPrefabOverrides != null)
            {
                // Note: this is saver than using dictionaries, due to no serialization
                for (int i = 0; i < specialEventPrefabOverrides.Length; i++)
                {
                    if (specialEventPrefabOverrides[i].seasonalEventType == currentSeasonalEventType)
                    {
                        return specialEventPrefabOverrides[i].prefab;
                    }
                }
            }

            return prefab;
        }

        public bool IsUnlockable
        {
            get => isUnlockable;
            set => isUnlockable = value;
        }

        public string UnlockID
        {
            get => unlockID.ID;
            set => unlockID.ID = value;
        }

        public ObjectiveUnlockID ObjectiveUnlockIDReference => unlockID;

        /// <summary>
        /// Copies every field; the override array is shared by reference, not duplicated.
        /// </summary>
        public WeightedMBPrefab(WeightedMBPrefab weightedPrefab)
        {
            prefabName = weightedPrefab.prefabName;
            prefab = weightedPrefab.prefab;
            weight = weightedPrefab.weight;

            isUnlockable = weightedPrefab.isUnlockable;
            id = weightedPrefab.id;
            unlockID = weightedPrefab.unlockID;

            overrideImage = weightedPrefab.overrideImage;

            specialEventPrefabOverrides = weightedPrefab.specialEventPrefabOverrides;
        }

        /// <summary>
        /// Stores a new GUID string in this value and returns it; when this is a copy taken from a
        /// list, the caller must assign the result back, as OnValidate does.
        /// </summary>
        public WeightedMBPrefab SetID()
        {
            id = System.Guid.NewGuid().ToString();
            return this;
        }
    }
}
