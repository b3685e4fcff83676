/*
 * Holds the list of merged building definitions along with shared defaults: image and color, merge
 * sound volume, the merge and notification loca keys, reward effect delays, and the features
 * allowed as blockers in a merge formation. Lookups scan mergedBuildingInfos in order and return
 * the first match by type or name, or every entry containing a given building or blocker. The
 * variant lookups first resolve the merged building by type and then search its WeightedPrefabs by
 * ID. OnValidate passes Unity's editor validation on to the entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "MergedBuildings", menuName = "TerraScape/Buildings/MergedBuildings", order = 1)]
    public class MergedBuildings : ScriptableObject
    {
        [Header("Default Settings")]
        [SerializeField] Sprite defaultImage;
        [SerializeField] Color defaultColor = Color.black;
        [SerializeField] float mergeSfxVolumeScale = 1f;
        [SerializeField] string mergeLocaId = "";
        [SerializeField] string mergeNotificationLocaId = "";

        [Header("Formation")]
        [SerializeField] List<HexCellFeature> validBlockersForMBFormations = new List<HexCellFeature>() { HexCellFeature.mountain, HexCellFeature.river, HexCellFeature.predator, HexCellFeature.boulder, HexCellFeature.pond }; //off all the features - only these are valide
        [Header("Reward VFX")]
        [SerializeField] float spawnFeatureRewardDelaySec = 0.1f;
        [SerializeField] float spawnFeatureRewardDelayStepSec = 0.1f;
        [Header("Unlock")]
        [SerializeField] string metaRewardUnlockLocaTooltip = "metareward_mergedbuildingvariant";

        [Header("Merged Buildings")]
        [SerializeField] List<MergedBuilding> mergedBuildingInfos;

        //------------------------------------------------------

        public Sprite DefaultImage => defaultImage;

        public Color DefaultColor => defaultColor;

        public float MergeSfxVolumeScale => mergeSfxVolumeScale;

        public string MergeLocaId => mergeLocaId;

        public string MergeNotificationLocaID => mergeNotificationLocaId;

        public List<HexCellFeature> ValidBlockersForMBFormations => validBlockersForMBFormations;

        public float SpawnFeatureRewardDelaySec => spawnFeatureRewardDelaySec;

        public float SpawnFeatureRewardDelayStepSec => spawnFeatureRewardDelayStepSec;

        public string MetaRewardUnlockTooltipLocaID => metaRewardUnlockLocaTooltip;

        //--------------------------------------------------------

        void OnValidate()
        {
            // Lets each entry check its own data whenever the asset changes in the inspector; the
            // type pattern skips empty list slots.
            for (int i = 0; i < mergedBuildingInfos.Count; i++)
            {
                if (mergedBuildingInfos[i] is MergedBuilding info)
                {
                    info.OnValidate();
                }
            }
        }
        /// <summary>
        /// Returns the serialized list itself, not a copy, unlike Decks.GetAllDecks, so changes
        /// made by the caller alter the asset's data.
        /// </summary>
        public List<MergedBuilding> GetAllMergedBuildings()
        {
            return mergedBuildingInfos;
        }

        public MergedBuilding GetMergedBuildingByType(MergedBuildingType type)
        {
            for (int i = 0; i < mergedBuildingInfos.Count; i++)
            {
                if (mergedBuildingInfos[i].MergedBuildingType == type)
                {
                    return mergedBuildingInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every entry that contains the building, in list order, and returns an empty
        /// list when none does.
        /// </summary>
        public List<MergedBuilding> GetMergedBuildingsWithBuilding(BuildingType building)
        {
            List<MergedBuilding> mbsWithBuilding = new List<MergedBuilding>();
            for (int i = 0; i < mergedBuildingInfos.Count; i++)
            {
                if (mergedBuildingInfos[i].ContainsBuildingType(building))
                {
                    mbsWithBuilding.Add(mergedBuildingInfos[i]);
                }
            }
            return mbsWithBuilding;
        }

        public List<MergedBuilding> GetMergedBuildingsWithBlocker(HexCellFeature blocker)
        {
            List<MergedBuilding> mbsWithBlocker = new List<MergedBuilding>();
            for (int i = 0; i < mergedBuildingInfos.Count; i++)
            {
                if (mergedBuildingInfos[i].ContainsBlockerType(blocker))
                {
                    mbsWithBlocker.Add(mergedBuildingInfos[i]);
                }
            }
            return mbsWithBlocker;
        }

        /// <summary>
        /// Returns the matching WeightedMBPrefab as a nullable value, or null when no prefab of
        /// that merged building has this variantID. The ID comparison is an exact, case-sensitive
        /// string match.
        /// </summary>
        public WeightedMBPrefab? GetMergedBuildingVariant(MergedBuildingType type, string variantID)
        {
            MergedBuilding mb = GetMergedBuildingByType(type);
            for (int i = 0; i < mb.WeightedPrefabs.Count; i++)
            {
                if (mb.WeightedPrefabs[i].ID == variantID)
                    return mb.WeightedPrefabs[i];
            }
            return null;
        }

        /// <summary>
        /// Uses the same search as GetMergedBuildingVariant but returns the variant's position in
        /// WeightedPrefabs, or -1 when it is absent.
        /// </summary>
        public int GetMergedBuildingVariantIndex(MergedBuildingType type, string variantID)
        {
            MergedBuilding mb = GetMergedBuildingByType(type);
            for (int i = 0; i < mb.WeightedPrefabs.Count; i++)
            {
                if (mb.WeightedPrefabs[i].ID == variantID)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Matches MergedBuildingName exactly; the first match is returned, or null when there is
        /// none.
        /// </summary>
        public MergedBuilding GetMergedBuildingByName(string name)
        {
            for (int i = 0; i < mergedBuildingInfos.Count; i++)
            {
                if (mergedBuildingInfos[i].MergedBuildingName == name)
                {
                    return mergedBuildingInfos[i];
                }
            }
            return null;
        }
    }
}
