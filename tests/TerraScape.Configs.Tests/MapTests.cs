/*
 * Checks the map catalogue and one map's progression rules. MapsJson feeds the catalogue tests:
 * chunk counts by size, preset lists and their orderings, lookups by size, shape and landscape,
 * and the names and IDs that OnValidate fills in. MapJson holds one map whose deck thresholds,
 * budgets, tiers, keep upgrades, spawn chances, unlocks and target scores drive the progression
 * tests. Its tiers and budget thresholds are listed out of level order, so the expected results
 * depend on levels rather than on list positions.
 */
using System;
using System.Linq;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // The map catalogue and a map's progression.
    public class MapTests
    {
        /// <summary>
        /// Only maps flagged as scenario or kingdom are presets; the free map is not. The preset
        /// positions set the order of the ordered lists.
        /// </summary>
        private const string MapsJson = """
        {
          "mapChunkSizes": [ { "mapSize": 2, "chunkCount": 4 }, { "mapSize": 3, "chunkCount": 6 } ],
          "mapInfos": [
            { "loca": "valley", "mapSize": 2, "mapShape": 0, "landscapeType": 2, "isScenarioTerra": true, "scenarioPresetPosition": 2 },
            { "loca": "coast", "mapSize": 2, "mapShape": 1, "landscapeType": 7, "isScenarioTerra": true, "scenarioPresetPosition": 1, "id": "coast-id" },
            { "loca": "kingdom", "mapSize": 1, "mapShape": 0, "landscapeType": 1, "isKingdomTerra": true, "kingdomPresetPosition": 1 },
            { "loca": "free", "mapSize": 3, "mapShape": 2, "landscapeType": 0 }
          ]
        }
        """;

        /// <summary>
        /// The deck threshold entries at 0 and 30 add 5 and 10 points on top of 10 per deck. Tiers
        /// are listed at levels 4, 2 and 6, and the keep steps sit at levels 0, 3 and 6.
        /// </summary>
        private const string MapJson = """
        {
          "mapInfos": [
            {
              "deckProgression": {
                "pointsPerDeck": 10, "budgetPerDeck": 5,
                "deckThreshholds": [ { "threshhold": 0, "additionalPoints": 5 }, { "threshhold": 30, "additionalPoints": 10 } ],
                "budgetThreshholds": [ { "threshhold": 20, "additionalPoints": 4 }, { "threshhold": 0, "additionalPoints": 2 } ]
              },
              "mapTiers": [ { "tierType": 2, "playerLevel": 4 }, { "tierType": 1, "playerLevel": 2 }, { "tierType": 3, "playerLevel": 6 } ],
              "keepUpgrades": [
                { "keepVariant": 1, "selectableDecks": 2, "playerLevel": 0 },
                { "keepVariant": 2, "selectableDecks": 3, "playerLevel": 3 },
                { "keepVariant": 3, "selectableDecks": 4, "playerLevel": 6 }
              ],
              "featureSpawnChances": [ { "featureType": 3, "spawnChance": 0.4 } ],
              "deckUnlockDatas": [ { "deckType": 21, "unlockByKeep": true, "keepUnlockLevel": 2 } ],
              "extraUnlockDatas": [ { "extraType": 10, "keepUnlockLevel": 3 } ],
              "multiplayerTargetScoreTypes": [ 0, 500, 1000 ]
            }
          ]
        }
        """;

        /// <summary>
        /// Each call parses the JSON again, so no test sees a map changed by another test.
        /// </summary>
        private static Map LoadMap() => Host.Load<Maps>(MapJson).GetAllMaps()[0];

        [Fact]
        public void CatalogueFindsPresetsInOrderAndMapsBySizeShapeAndLandscape()
        {
            Maps maps = Host.Load<Maps>(MapsJson);

            // Size5 is answered by the mapSize 3 entry with 6 chunks; Size8 has no entry and gives
            // null.
            Assert.Equal(6, maps.GetMapChunkSizesBySize(MapSize.Size5)?.chunkCount);
            Assert.Null(maps.GetMapChunkSizesBySize(MapSize.Size8));
            Assert.Equal(4, maps.GetAllMaps().Length);
            // GetAllMapPresets keeps list order, while the scenario list is sorted by position,
            // which puts coast (1) before valley (2).
            Assert.Equal(new[] { "valley", "coast", "kingdom" }, maps.GetAllMapPresets().Select(m => m.Loca));
            Assert.Equal(new[] { "coast", "valley" }, maps.GetOrderedScenarioPresets().Select(m => m.Loca));
            Assert.Equal(new[] { "kingdom" }, maps.GetOrderedFreeKingdomPresets().Select(m => m.Loca));
            Assert.Equal("coast", maps.GetMapPreset(MapSize.Size3, MapShape.Shape2, LandscapeType.Coast).Loca);
            Assert.Null(maps.GetMapPreset(MapSize.Size3, MapShape.Shape2, LandscapeType.Flat));
            // Valley is the only map matching this size and shape; Size8 matches no map.
            Assert.Equal("valley", maps.GetMapBySizeAndShape(MapSize.Size3, MapShape.Shape1).Loca);
            Assert.Null(maps.GetMapBySizeAndShape(MapSize.Size8, MapShape.Shape1));
        }

        [Fact]
        public void OnValidateNamesEachMapAndGivesItAnId()
        {
            Maps maps = Host.Load<Maps>(MapsJson);
            Host.Validate(maps);

            Map[] all = maps.GetAllMaps();
            // Names join the preset kind and its position with the size and shape. The free map
            // has neither kind nor position, so its name starts with a space. An ID already in the
            // JSON is kept, and a missing one becomes a new GUID.
            Assert.Equal("Scenario 2 (Size3 Shape1)", all[0].Name);
            Assert.Equal("Kingdom 1 (Size2 Shape1)", all[2].Name);
            Assert.Equal(" (Size5 Shape3)", all[3].Name);
            Assert.Equal("coast-id", all[1].Id);
            Assert.True(Guid.TryParse(all[0].Id, out _));
        }

        [Fact]
        public void BothScenarioAndKingdomCountsAsKingdom()
        {
            Map map = Host.Load<Maps>("""{ "mapInfos": [ { "isScenarioTerra": true, "isKingdomTerra": true } ] }""").GetAllMaps()[0];

            // When both flags are set, the map reports kingdom only, yet it still counts as a
            // preset.
            Assert.False(map.IsScenarioTerra);
            Assert.True(map.IsKingdomTerra);
            Assert.True(map.UseAsPreset);
        }

        [Fact]
        public void DeckThresholdsAndBudgetsGrowPerLevel()
        {
            Map map = LoadMap();
            map.CreateLevelTables(1f, 1f);

            // The gaps between thresholds are 10, 15, 20 and 30: each step grows by 5 and, once
            // the total has passed 30, by 10 more. Budgets rise by 5, then 2, 2 and 4.
            Assert.Equal(new[] { 0, 10, 25, 45, 75 }, Enumerable.Range(0, 5).Select(level => map.GetDeckThreshholdForLevel(level, 1f)));
            Assert.Equal(new[] { 0, 5, 7, 9, 13 }, Enumerable.Range(0, 5).Select(level => map.GetDeckBudgetForLevel(level, 1f)));
        }

        [Fact]
        public void AGameSpeedMultiplierScalesThresholdsAndIsCachedApart()
        {
            Map map = LoadMap();
            map.CreateLevelTables(1f, 2f);

            // At multiplier 2 the thresholds double to 20, 50 and 90. The multiplier-1 table still
            // gives 25, and the budgets differ (9 against 7), so each multiplier keeps its own
            // values.
            Assert.Equal(new[] { 20, 50, 90 }, Enumerable.Range(1, 3).Select(level => map.GetDeckThreshholdForLevel(level, 2f)));
            Assert.Equal(25, map.GetDeckThreshholdForLevel(2, 1f));
            Assert.Equal(9, map.GetDeckBudgetForLevel(2, 2f));
            Assert.Equal(7, map.GetDeckBudgetForLevel(2, 1f));
        }

        [Theory]
        [InlineData(-1, 0, 0)]
        [InlineData(0, 0, 1)]
        [InlineData(24, 1, 2)]
        [InlineData(25, 2, 2)]
        [InlineData(26, 2, 3)]
        public void LevelFromPointsByBothCalculations(int points, int correctLevel, int wrongLevel)
        {
            Map map = LoadMap();

            // No CreateLevelTables call comes first here. With thresholds 0, 10 and 25, the first
            // method gives the highest level whose threshold the points reach, so 24 is level 1
            // and 25 is level 2. The second method gives one level more, except at exactly 25 and
            // at -1, where the two agree.
            Assert.Equal(correctLevel, map.GetLevelFromPoints_CorrectCalc_CurrentlyUseForTiersOnly(points, 1f));
            Assert.Equal(wrongLevel, map.GetLevelFromPoints_WrongCalc(points, 1f));
        }

        [Fact]
        public void HighestDeckProgressIsTheShareOfTheCurrentLevel()
        {
            Map map = LoadMap();

            // 20 points is 10 into level 1, which spans 10 to 25, so progress is 10/15. Negative
            // points give 0, and reaching 25 gives 1.
            Assert.Equal(10f / 15f, map.CalculateHighestDeckProgress(20, 1f), 4);
            Assert.Equal(0f, map.CalculateHighestDeckProgress(-5, 1f));
            Assert.Equal(1f, map.CalculateHighestDeckProgress(25, 1f));
        }

        [Theory]
        [InlineData(1, TierType.TierNONE, TierType.Tier1, 0)]
        [InlineData(3, TierType.Tier1, TierType.Tier2, 1)]
        [InlineData(4, TierType.Tier2, TierType.Tier3, 2)]
        [InlineData(9, TierType.Tier3, TierType.Tier3, 3)]
        public void TiersReachedAndTargeted(int level, TierType reached, TierType target, int reachedCount)
        {
            Map map = LoadMap();

            // A tier counts as reached once the level equals its playerLevel, and the target is
            // the next tier. For example, level 4 reaches Tier2 and targets Tier3; past the last
            // tier, both stay on Tier3.
            Assert.Equal(reached, map.GetCurrentReachedTierFromLevel(level).tierType);
            Assert.Equal(target, map.GetCurrentTargetTierFromLevel(level).tierType);
            Assert.Equal(reachedCount, map.GetAllReachedMapTiersFromLevel(level).Count);
        }

        [Fact]
        public void TiersFromPointsAndByType()
        {
            Map map = LoadMap();

            // 45 points is level 3, which lies between Tier1 at level 2 and Tier2 at level 4.
            Assert.Equal(TierType.Tier1, map.GetCurrentReachedTierFromPoints(45, 1f).tierType);
            Assert.Equal(TierType.Tier2, map.GetCurrentTargetTierFromPoints(45, 1f).tierType);
            Assert.Single(map.GetAllReachedMapTiersFromPoints(45, 1f));
            // Given a tier, the list holds that tier and those below it, in list order, which here
            // is Tier2 then Tier1.
            Assert.Equal(new[] { TierType.Tier2, TierType.Tier1 }, map.GetAllReachedMapTiersFromPoints(TierType.Tier2).Select(t => t.tierType));
            Assert.Equal(4, map.GetMapTierByType(TierType.Tier2).playerLevel);
            // An unknown type, or a map with no tiers, yields a TierNONE value rather than null.
            Assert.Equal(TierType.TierNONE, map.GetMapTierByType(TierType.Tier9).tierType);
            Assert.Equal(TierType.TierNONE, Host.Load<Maps>("""{ "mapInfos": [ {} ] }""").GetAllMaps()[0].GetCurrentTargetTierFromLevel(3).tierType);
        }

        [Fact]
        public void KeepStepsByVariant()
        {
            Map map = LoadMap();

            // A variant with no step gives a default step whose selectableDecks is 1. Asking for
            // the step after the last one returns the last one.
            Assert.Equal(3, map.GetKeepUpgradeStepByBuildingVariant(BuildingVariant.Level2)?.selectableDecks);
            KeepUpgradeStep? unknown = map.GetKeepUpgradeStepByBuildingVariant(BuildingVariant.Level5);
            Assert.Equal(BuildingVariant.Default, unknown?.keepVariant);
            Assert.Equal(1, unknown?.selectableDecks);
            Assert.Equal(BuildingVariant.Level2, map.GetNextKeepUpgradeStepByBuildingVariant(BuildingVariant.Level1)?.keepVariant);
            Assert.Equal(BuildingVariant.Level3, map.GetNextKeepUpgradeStepByBuildingVariant(BuildingVariant.Level3)?.keepVariant);
            Assert.Equal(BuildingVariant.Level3, map.GetHighestKeepUpgradeStep().keepVariant);
            Assert.Equal(BuildingVariant.Default, Host.Load<Maps>("""{ "mapInfos": [ {} ] }""").GetAllMaps()[0].GetHighestKeepUpgradeStep().keepVariant);
        }

        [Fact]
        public void KeepStepsOfAMapWithoutKeepUpgradesAreTheDefault()
        {
            Map map = Host.Load<Maps>("""{ "mapInfos": [ {} ] }""").GetAllMaps()[0];

            // Without keep upgrades, every keep lookup yields a Default step.
            Assert.Equal(BuildingVariant.Default, map.GetNextKeepUpgradeStepByBuildingVariant(BuildingVariant.Level1)?.keepVariant);
            Assert.Equal(BuildingVariant.Default, map.GetKeepUpgradeStepByLevel(2).keepVariant);
            Assert.Equal(BuildingVariant.Default, map.GetKeepUpgradeStepByKeepLevel(2).keepVariant);
        }

        [Fact]
        public void KeepStepsListedOutOfOrderFollowTheirLevels()
        {
            Map map = Host.Load<Maps>("""
            {
              "mapInfos": [ { "keepUpgrades": [
                { "keepVariant": 1, "playerLevel": 0 }, { "keepVariant": 3, "playerLevel": 6 }, { "keepVariant": 2, "playerLevel": 3 }, { "keepVariant": 4, "playerLevel": 5 }
              ] } ]
            }
            """).GetAllMaps()[0];

            // Level2 follows Level1 even though Level3 is listed right after it. Keep level 7,
            // past all four entries, gives Level4.
            Assert.Equal(BuildingVariant.Level2, map.GetNextKeepUpgradeStepByBuildingVariant(BuildingVariant.Level1)?.keepVariant);
            Assert.Equal(BuildingVariant.Level4, map.GetKeepUpgradeStepByKeepLevel(7).keepVariant);
        }

        [Theory]
        [InlineData(3, BuildingVariant.Level2)]
        [InlineData(4, BuildingVariant.Default)]
        [InlineData(7, BuildingVariant.Level3)]
        [InlineData(-1, BuildingVariant.Default)]
        public void KeepStepByPlayerLevel(int playerLevel, BuildingVariant expected)
        {
            // 3 matches the step at level 3 exactly, 4 falls between steps and gives Default, 7
            // lies past the last step at 6 and gives Level3, and -1 gives Default.
            Assert.Equal(expected, LoadMap().GetKeepUpgradeStepByLevel(playerLevel).keepVariant);
        }

        [Fact]
        public void KeepStepsByKeepLevelAndWithinARange()
        {
            Map map = LoadMap();

            // Keep level 2 gives Level2, 5 lies past the three steps and gives the last one, and 0
            // gives Default.
            Assert.Equal(BuildingVariant.Level2, map.GetKeepUpgradeStepByKeepLevel(2).keepVariant);
            Assert.Equal(BuildingVariant.Level3, map.GetKeepUpgradeStepByKeepLevel(5).keepVariant);
            Assert.Equal(BuildingVariant.Default, map.GetKeepUpgradeStepByKeepLevel(0).keepVariant);
            // The range lookups count steps at or below a limit. Level 3 covers the steps at 0 and
            // 3. 25 points is level 2 and covers only the step at level 0. Tier2 at level 4 covers
            // two steps, and an unknown tier covers none.
            Assert.Equal(2, map.GetKeepUpgradeStepsWihtinLevelRange(3).Count);
            Assert.Single(map.GetKeepUpgradeStepsWihtinPointsRange(25, 1f));
            Assert.Equal(2, map.GetKeepUpgradeStepsWihtinCurrentTierRange(TierType.Tier2).Count);
            Assert.Empty(map.GetKeepUpgradeStepsWihtinCurrentTierRange(TierType.Tier9));
        }

        [Fact]
        public void SpawnChancesUnlockDataAndTargetScores()
        {
            Map map = LoadMap();

            // A feature with no spawn-chance entry gives 0.
            Assert.Equal(0.4f, map.GetFeatureSpawnChanceByType(HexCellFeature.forest));
            Assert.Equal(0f, map.GetFeatureSpawnChanceByType(HexCellFeature.clay));
            Assert.Equal(2, map.GetDeckUnlockDataByType(DeckType.Forestry)?.keepUnlockLevel);
            Assert.Null(map.GetDeckUnlockDataByType(DeckType.Food));
            Assert.Equal(3, map.GetExtraUnlockDataByType(ExtraCardType.TerraformUp)?.keepUnlockLevel);
            Assert.Null(map.GetExtraUnlockDataByType(ExtraCardType.TerraformDown));
            // Target scores are read by type from the score list. A score of 1000 maps back to
            // Medium, and 123, which matches no entry, gives Short.
            Assert.Equal(500, map.GetMultiplayerTargetScoreByType(MultiplayerTargetScoreType.Short));
            Assert.Equal(MultiplayerTargetScoreType.Medium, map.GetTargetScoreTypeByScore(1000));
            Assert.Equal(MultiplayerTargetScoreType.Short, map.GetTargetScoreTypeByScore(123));
        }
    }
}
