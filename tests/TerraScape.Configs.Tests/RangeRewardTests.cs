/*
 * Checks which loca key and which icon RangeRewardAndLegendaryConfigs picks for a range reward,
 * based on its reward type, feature and biome. It also checks which biomes and features the
 * extension methods allow as rewards. Start loads the reward config and a MapFeatures config and
 * passes both to Host.Start, because a feature's icon comes from MapFeatures. Each test that asks
 * for locas or icons calls Start first.
 */
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Range rewards.
    public class RangeRewardTests
    {
        private readonly Sprite forestImage = new Sprite();
        private readonly Sprite noneImage = new Sprite();
        private readonly Sprite removeFeature = new Sprite();
        private readonly Sprite removeBlocker = new Sprite();

        /// <summary>
        /// Only the forest feature has its own image. mapFeatureNone supplies the fallback image.
        /// </summary>
        private RangeRewardAndLegendaryConfigs Start()
        {
            RangeRewardAndLegendaryConfigs rewards = Host.Load<RangeRewardAndLegendaryConfigs>($$"""
            { "removeFeatureImage": {{Host.Ref(removeFeature)}}, "removeBlockerImage": {{Host.Ref(removeBlocker)}} }
            """);
            MapFeatures mapFeatures = Host.Load<MapFeatures>($$"""
            {
              "mapFeatures": [ { "featureType": 3, "image": {{Host.Ref(forestImage)}} } ],
              "mapFeatureNone": { "featureType": 0, "image": {{Host.Ref(noneImage)}} }
            }
            """);
            Host.Start(c =>
            {
                c.rangeRewardAndLegendaryLocas = rewards;
                c.mapFeatures = mapFeatures;
            });
            return rewards;
        }

        /// <summary>
        /// The range is fixed at 1 and the biome defaults to grass.
        /// </summary>
        private static RangeReward Reward(RangeRewardType type, HexCellFeature feature, HexCellBiome biome = HexCellBiome.grass)
        {
            return new RangeReward { rewardType = type, feature = feature, biome = biome, range = 1 };
        }

        /// <summary>
        /// Here the reward is read from a MergedBuildings entry rather than built in code. It
        /// yields both an add-features loca and a generate-biome loca, and the forest image comes
        /// from MapFeatures.
        /// </summary>
        [Fact]
        public void AMergedBuildingsRewardGivesItsLocaAndIcon()
        {
            RangeRewardAndLegendaryConfigs rewards = Start();
            RangeReward reward = Host.Load<MergedBuildings>("""
            { "mergedBuildingInfos": [ { "mergedBuildingType": 14, "rangeReward": { "rewardType": 2, "range": 2, "feature": 3, "biome": 7 } } ] }
            """).GetMergedBuildingByType(MergedBuildingType.RoyalForest).RangeReward;

            Assert.Equal("ui_effects_add_features", rewards.GetFeatureRewardLoca(reward));
            Assert.Equal("ui_effects_generate_biome", rewards.GetBiomeRewardLoca(reward));
            Assert.Same(forestImage, rewards.GetFeatureRewardNoneIcon(reward));
        }

        /// <summary>
        /// The same forest feature yields different keys depending on the reward type. River under
        /// AddFeature gives an empty key, and ReplaceBiome has no feature key. A NONE feature under
        /// the override types switches to the remove keys.
        /// </summary>
        [Theory]
        [InlineData(RangeRewardType.AddFeature, HexCellFeature.forest, "ui_effects_add_features")]
        [InlineData(RangeRewardType.AddFeature, HexCellFeature.river, "")]
        [InlineData(RangeRewardType.ReplaceBiome, HexCellFeature.forest, "")]
        [InlineData(RangeRewardType.OverrideFeatureWithFeature, HexCellFeature.forest, "ui_effects_replace_features")]
        [InlineData(RangeRewardType.OverrideFeatureWithFeatureAndBiome, HexCellFeature.NONE, "ui_effects_remove_features")]
        [InlineData(RangeRewardType.OverrideAlsoBlockersWithFeature, HexCellFeature.forest, "ui_effects_replace_features_and_blocker")]
        [InlineData(RangeRewardType.OverrideAlsoBlockersWithFeatureAndBiome, HexCellFeature.NONE, "ui_effects_remove_features_and_blocker")]
        public void FeatureRewardLocaByRewardType(RangeRewardType type, HexCellFeature feature, string expected)
        {
            Assert.Equal(expected, Start().GetFeatureRewardLoca(Reward(type, feature)));
        }

        /// <summary>
        /// With grass, AddFeatureAndBiome gives the empty-biome key and
        /// OverrideFeatureWithFeatureAndBiome gives the generate-biome key. AddFeature, and
        /// ReplaceBiome with sea, both give an empty key.
        /// </summary>
        [Theory]
        [InlineData(RangeRewardType.AddFeature, HexCellBiome.grass, "")]
        [InlineData(RangeRewardType.AddFeatureAndBiome, HexCellBiome.grass, "ui_effects_generate_empty_biome")]
        [InlineData(RangeRewardType.OverrideFeatureWithFeatureAndBiome, HexCellBiome.grass, "ui_effects_generate_biome")]
        [InlineData(RangeRewardType.ReplaceBiome, HexCellBiome.sea, "")]
        public void BiomeRewardLocaByRewardType(RangeRewardType type, HexCellBiome biome, string expected)
        {
            Assert.Equal(expected, Start().GetBiomeRewardLoca(Reward(type, HexCellFeature.forest, biome)));
        }

        /// <summary>
        /// For a NONE feature, override-feature types show the remove-feature image and
        /// override-blocker types show the remove-blocker image. AddFeature falls back to the none
        /// image from MapFeatures.
        /// </summary>
        [Fact]
        public void TheNoneFeatureShowsTheRemoveImages()
        {
            RangeRewardAndLegendaryConfigs rewards = Start();

            Assert.Same(removeFeature, rewards.GetFeatureRewardNoneIcon(Reward(RangeRewardType.OverrideFeatureWithFeature, HexCellFeature.NONE)));
            Assert.Same(removeBlocker, rewards.GetFeatureRewardNoneIcon(Reward(RangeRewardType.OverrideAlsoBlockersWithFeatureAndBiome, HexCellFeature.NONE)));
            Assert.Same(noneImage, rewards.GetFeatureRewardNoneIcon(Reward(RangeRewardType.AddFeature, HexCellFeature.NONE)));
        }

        /// <summary>
        /// Grass can be changed as a reward, but hole and lake cannot. A boulder can be spawned as
        /// a reward, but a river cannot.
        /// </summary>
        [Fact]
        public void WhatCanBeChangedOrSpawnedAsAReward()
        {
            Assert.True(HexCellBiome.grass.CanBeChangedAsReward());
            Assert.False(HexCellBiome.hole.CanBeChangedAsReward());
            Assert.False(HexCellBiome.lake.CanBeChangedAsReward());
            Assert.True(HexCellFeature.boulder.CanBeSpawnedAsReward());
            Assert.False(HexCellFeature.river.CanBeSpawnedAsReward());
        }
    }
}
