/*
 * Describes a range reward by a reward type, a range, a feature and a biome.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct RangeReward
    {
        [SerializeField, Tooltip("How to use: \n" +
            "- AddFeature: Add a feature on empty cells \n" +
            "- AddFeatureAndBiome: Add a feature and change the biome on empty cells \n" +
            "- AddFeatureOverrideBiome: Add a feature on empty cells and change the biome everywhere\n" +
            "- OverrideFeatureWithFeature: Override with feature on every cell without blocker (adds feature on empty cells & overrides existing features) \n" +
            "- OverrideFeatureWithFeatureAndBiome: Override with a feature on every cell without blocker and biome everywhere (adds feature on empty cells & overrides existing features + changes the biome everywhere) \n" +
            "- OverrideAlsoBlockersWithFeature: Override whith feature everywhere (adds feature on empty cells & overrides existing features and blockers) \n" +
            "- OverrideAlsoBlockersWithFeatureAndBiome: Override with a feature and biome everywhere (adds feature on empty cells & overrides existing features and blockers + changes the biome everywhere) \n" +
            "- ReplaceBiome: Change the biome everywhere only - this is default if you don't want to add/change any features \n")]
        public RangeRewardType rewardType;

        [SerializeField] public int range;
        /// <summary>
        /// Both feature and biome use 0 for NONE, so leaving either unset gives NONE.
        /// </summary>
        [SerializeField] public HexCellFeature feature;
        [SerializeField] public HexCellBiome biome;
    }

    public enum RangeRewardType
    {
        AddFeature = 1,
        /// <summary>
        /// AddFeatureAndBiome holds 0 rather than AddFeature, so a zero-initialized field reads as
        /// AddFeatureAndBiome, and the values are not in declaration order.
        /// </summary>
        AddFeatureAndBiome = 0,
        AddFeatureOverrideBiome = 2,
        OverrideFeatureWithFeature = 3,
        OverrideFeatureWithFeatureAndBiome = 4,
        OverrideAlsoBlockersWithFeature = 5,
        OverrideAlsoBlockersWithFeatureAndBiome = 6,
        ReplaceBiome = 7
    }
}
