/*
 * Supplies the localization ids and icons used to describe range rewards and legendary effects.
 * The feature and biome text lookups first ask the reward's feature or biome whether it qualifies,
 * through CanBeSpawnedAsReward and CanBeChangedAsReward, and return an empty string if not;
 * otherwise they switch on the reward type. Both also return an empty string for reward types that
 * have no text of their kind. GetFeatureRewardNoneIcon takes a concrete feature's image from the
 * shared map feature configuration, and uses the remove-feature or remove-blocker sprite when an
 * override reward carries no feature.
 */
using MyBox;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "RangeRewardAndLegendaryConfigs", menuName = "TerraScape/Rewards/RangeRewardAndLegendaryConfigs", order = 1)]
    public class RangeRewardAndLegendaryConfigs : ScriptableObject
    {
        [Header("Range Rewards")]
        [SerializeField] private string spawnFeaturesTooltipLocaId = "ui_effects_spawn_features";
        [SerializeField] private string addFeaturesTooltipLocaId = "ui_effects_add_features";
        [SerializeField] private string replaceFeaturesTooltipLocaId = "ui_effects_replace_features";
        [SerializeField] private string replaceFeaturesAndBlockersTooltipLocaId = "ui_effects_replace_features_and_blocker";
        [SerializeField] private string removeFeaturesTooltipLocaId = "ui_effects_remove_features";
        [SerializeField] private string removeFeaturesAndBlockerTooltipLocaId = "ui_effects_remove_features_and_blocker";
        [SerializeField] private string generateBiomeTooltipLocaId = "ui_effects_generate_biome";
        [SerializeField] private string generateEmptyBiomeTooltipLocaId = "ui_effects_generate_empty_biome";
        [SerializeField] private Sprite removeFeatureImage;
        [SerializeField] private Sprite removeBlockerImage;
        
        [Header("Legendaries")]
        [SerializeField] private string legendaryRangeIncrease = "ui_legendary_range_increase";
        [SerializeField] private string legendaryRangeDecrease = "ui_legendary_range_decrease";
        [SerializeField] private string legendaryOtherBiomeInfluences = "ui_legendary_biome_influences";
        [SerializeField] private string legendaryOtherFeatureInfluences = "ui_legendary_feature_influences";
        [SerializeField] private string legendaryOtherBuildingInfluences = "ui_legendary_building_influences";
        
        public string LegendaryRangeIncrease => legendaryRangeIncrease;
        public string LegendaryRangeDecrease => legendaryRangeDecrease;
        public string LegendaryOtherBiomeInfluences => legendaryOtherBiomeInfluences;
        public string LegendaryOtherFeatureInfluences => legendaryOtherFeatureInfluences;
        public string LegendaryOtherBuildingInfluences => legendaryOtherBuildingInfluences;

        /// <summary>
        /// Override rewards whose feature is NONE read as removals. Example:
        /// OverrideAlsoBlockersWithFeature with NONE gives the remove-features-and-blocker id, and
        /// with any other feature it gives the replace id. ReplaceBiome gets no feature text, and
        /// every type not listed falls to the add-features id.
        /// </summary>
        public string GetFeatureRewardLoca(RangeReward rangeReward)
        {
            if (!rangeReward.feature.CanBeSpawnedAsReward())
            {
                return "";
            }
            
            switch (rangeReward.rewardType)
            {
                case RangeRewardType.ReplaceBiome:
                    return "";
                case RangeRewardType.OverrideFeatureWithFeature:
                case RangeRewardType.OverrideFeatureWithFeatureAndBiome:
                    if (rangeReward.feature == HexCellFeature.NONE)
                    {
                        return removeFeaturesTooltipLocaId;
                    }

                    return replaceFeaturesTooltipLocaId;
                case RangeRewardType.OverrideAlsoBlockersWithFeature:
                case RangeRewardType.OverrideAlsoBlockersWithFeatureAndBiome:
                    if (rangeReward.feature == HexCellFeature.NONE)
                    {
                        return removeFeaturesAndBlockerTooltipLocaId;
                    }

                    return replaceFeaturesAndBlockersTooltipLocaId;
                default:
                    return addFeaturesTooltipLocaId;
            }
        }

        /// <summary>
        /// AddFeatureAndBiome maps to the empty-biome id, and the four listed biome-changing types
        /// map to the generate-biome id. Any other type returns an empty string, so no biome text
        /// is chosen for it.
        /// </summary>
        public string GetBiomeRewardLoca(RangeReward rangeReward)
        {
            if (!rangeReward.biome.CanBeChangedAsReward())
            {
                return "";
            }
            
            switch (rangeReward.rewardType)
            {
                case RangeRewardType.AddFeatureAndBiome:
                    return generateEmptyBiomeTooltipLocaId;
                case RangeRewardType.AddFeatureOverrideBiome:
                case RangeRewardType.OverrideFeatureWithFeatureAndBiome:
                case RangeRewardType.OverrideAlsoBlockersWithFeatureAndBiome:
                case RangeRewardType.ReplaceBiome:
                    return generateBiomeTooltipLocaId;
                default:
                    return "";
            }
        }
        
        /// <summary>
        /// A concrete feature uses its own map feature image whatever the reward type. The type
        /// matters only with NONE: override types pick the remove sprite that matches whether
        /// blockers are included, and other types still look up the map feature entry for NONE.
        /// </summary>
        public Sprite GetFeatureRewardNoneIcon(RangeReward rangeReward)
        {
            if (rangeReward.feature != HexCellFeature.NONE)
            {
                return Configurations._configs.mapFeatures.GetMapFeatureByType(rangeReward.feature).Image;
            }
            
            switch (rangeReward.rewardType)
            {
                case RangeRewardType.OverrideFeatureWithFeature:
                case RangeRewardType.OverrideFeatureWithFeatureAndBiome:
                    return removeFeatureImage;
                case RangeRewardType.OverrideAlsoBlockersWithFeature:
                case RangeRewardType.OverrideAlsoBlockersWithFeatureAndBiome:
                    return removeBlockerImage;
                default:
                    return Configurations._configs.mapFeatures.GetMapFeatureByType(rangeReward.feature).Image;
            }
        }
    }
}
