/*
 * Tests a building catalogue loaded from one JSON snapshot: lookups by type, name, sandbox flag
 * and deck, points from the building value and from percentage thresholds, and per-building
 * influence that legendary types override entry by entry. Start loads the JSON through Host.Load
 * and installs it with Host.Start. It then calls InitData on the configurations before returning
 * the catalogue, so every test sees freshly loaded data. The last test instead loads and validates
 * a catalogue directly, without Host.Start.
 */
using System.Linq;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // The building catalogue, scoring and the influence of a building.
    public class BuildingTests
    {
        /// <summary>
        /// The tests expect value 0 to be Wood and value 2 to be Bronze, with no Gold row. The
        /// qualities are listed out of order (50, 100, 80 percent), so the quality lookup must
        /// choose by percentage, not by position.
        /// </summary>
        private const string BuildingsJson = """
        {
          "buildingValuePoints": [
            { "buildingValue": 0, "points": 10, "recyclePoints": 2, "penalty": -5 },
            { "buildingValue": 2, "points": 40, "recyclePoints": 8, "penalty": -20 }
          ],
          "buildingPointsQualities": [
            { "pointsQuality": 1, "percentage": 50 },
            { "pointsQuality": 3, "percentage": 100 },
            { "pointsQuality": 2, "percentage": 80 }
          ],
          "buildingInfos": [
            { "buildingName": "Keep", "buildingType": 16, "mainBuildingInDeck": 1, "buildingValue": 2 },
            {
              "buildingName": "Lumberjack", "buildingType": 11, "mainBuildingInDeck": 21, "buildingValue": 0, "range": 1,
              "availableInSandbox": true,
              "prefabs": [
                { "prefabName": "Hut", "buildingVariant": 0, "id": "v-hut", "unlockID": { "id": "u-hut" } },
                { "prefabName": "Camp", "buildingVariant": 2, "id": "v-camp", "unlockID": { "id": "u-camp" } }
              ],
              "buildingInfluences": [ { "buildingType": 6, "points": 3, "highlight": true }, { "buildingType": 18, "points": -2 } ],
              "mergedBuildingInfluences": [ { "mergedBuildingType": 11, "points": 5 } ],
              "mapFeatureInfluences": [ { "featureType": 3, "points": 2 } ],
              "mapBiomeInfluences": [ { "biomeType": 7, "points": 1, "highlight": true } ],
              "legendaryBuildings": [
                {
                  "legendaryBuildingType": 2, "recyclePoints": 12, "range": 3,
                  "buildingInfluenceOverride": [ { "buildingType": 6, "points": 9 } ],
                  "mergedBuildingInfluenceOverride": [ { "mergedBuildingType": 14, "points": 4, "highlight": true } ],
                  "mapBiomeInfluenceOverride": [ { "biomeType": 7, "points": -1 } ]
                },
                { "legendaryBuildingType": 3 }
              ]
            },
            { "buildingName": "Forester", "buildingType": 6, "buildingValue": 0, "range": 2, "availableInSandbox": true },
            { "buildingName": "Well", "buildingType": 17, "buildingValue": 2 }
          ]
        }
        """;

        private static Buildings Start()
        {
            Configurations configurations = Host.Start(c => c.buildings = Host.Load<Buildings>(BuildingsJson));
            configurations.InitData();
            return configurations.buildings;
        }

        private static string[] Names(System.Collections.Generic.IEnumerable<Building> buildings) => buildings.Select(b => b.BuildingName).ToArray();

        [Fact]
        public void CatalogueFindsBuildingsByTypeNameSandboxAndDeck()
        {
            Buildings buildings = Start();

            Assert.Equal("Forester", buildings.GetBuildingByType(BuildingType.Forester).BuildingName);
            Assert.Null(buildings.GetBuildingByType(BuildingType.Tavern));
            // Each list keeps JSON order: the sandbox list takes the two entries flagged
            // availableInSandbox, ExceptKeep drops the Keep, and the without-deck lists hold
            // Forester and Well, the two entries with no mainBuildingInDeck.
            Assert.Equal(new[] { "Lumberjack", "Forester" }, Names(buildings.GetAllSandboxBuildings()));
            Assert.Equal(new[] { "Lumberjack", "Forester", "Well" }, Names(buildings.GetAllBuildingsExceptKeep()));
            Assert.Equal(new[] { "Forester", "Well" }, Names(buildings.GetAllBuildingsWithoutDeck()));
            Assert.Equal(new[] { "Forester", "Well" }, Names(buildings.GetAllBuildingsExceptKeepWithoutDeck()));
            // Only Lumberjack has mainBuildingInDeck 21, the value the deck tests read as
            // Forestry.
            Assert.Equal(new[] { "Lumberjack" }, Names(buildings.GetBuildingsByDeckType(DeckType.Forestry)));
            Assert.Equal(4, buildings.GetAllBuildings().Length);
        }

        [Fact]
        public void NamesAreCaseSensitiveUnlessAskedOtherwise()
        {
            Buildings buildings = Start();

            // Name lookups compare case-sensitively by default; passing false as the second
            // argument lets lowercase "lumberjack" match.
            Assert.Null(buildings.GetBuildingByName("lumberjack"));
            Assert.Equal(BuildingType.Lumberjack, buildings.GetBuildingByName("lumberjack", false).BuildingType);
            Assert.Equal(BuildingType.Lumberjack, buildings.GetBuildingByName("Lumberjack").BuildingType);
        }

        [Fact]
        public void VariantsAreFoundByIdUnlockIdVariantAndNames()
        {
            Buildings buildings = Start();

            Assert.Equal("Camp", buildings.GetBuildingVariantByID(BuildingType.Lumberjack, "v-camp")?.prefabName);
            Assert.Equal("Hut", buildings.GetBuildingVariantByUnlockID(BuildingType.Lumberjack, "u-hut")?.prefabName);
            // Variant ID and unlock ID are separate keys, so an unlock ID passed as a variant ID
            // finds nothing; a building type missing from the catalogue gives null rather than
            // throwing.
            Assert.Null(buildings.GetBuildingVariantByID(BuildingType.Lumberjack, "u-hut"));
            Assert.Null(buildings.GetBuildingVariantByID(BuildingType.Tavern, "v-camp"));
            // Level2 picks the Camp prefab, whose buildingVariant is 2.
            Assert.Equal("v-camp", buildings.GetBuildingVariant(BuildingType.Lumberjack, BuildingVariant.Level2).ID);
            Assert.Equal("v-hut", buildings.GetBuildingVariantByName("Lumberjack", "Hut").ID);
            // There is no ?. here: a missing prefab name is expected to give a variant whose ID is
            // null, not a null result.
            Assert.Null(buildings.GetBuildingVariantByName("Lumberjack", "Tower").ID);
        }

        [Fact]
        public void PointsComeFromTheBuildingValue()
        {
            Buildings buildings = Start();

            // Points, recycle points and penalty all come from the row for the value: Bronze is
            // the value-2 row (40, 8) and Wood the value-0 row (-5), while Gold, which has no row,
            // gives 0.
            Assert.Equal(40, buildings.GetPointsByBuildingValue(BuildingValue.Bronze));
            Assert.Equal(8, buildings.GetRecyclePointsByBuildingValue(BuildingValue.Bronze));
            Assert.Equal(-5, buildings.GetPenaltyByBuildingValue(BuildingValue.Wood));
            Assert.Equal(0, buildings.GetPointsByBuildingValue(BuildingValue.Gold));
            // A building's points follow its buildingValue: the Well has value 2, so 40, and the
            // Lumberjack has value 0, so 10.
            Assert.Equal(40, buildings.GetPointsByBuildingType(BuildingType.Well));
            Assert.Equal(10, buildings.GetBuildingByType(BuildingType.Lumberjack).BasePoints);
        }

        /// <summary>
        /// Worked cases: 99 of 100 reaches the 50 and 80 percent rows but not 100, so it gives
        /// Silver; 150 passes 100 and gives Gold; 49 reaches no row and stays Wood; negative points
        /// fall to BurntWood; and a zero budget gives Wood instead of failing.
        /// </summary>
        [Theory]
        [InlineData(-10, 100, PointsQuality.BurntWood)]
        [InlineData(30, 0, PointsQuality.Wood)]
        [InlineData(49, 100, PointsQuality.Wood)]
        [InlineData(50, 100, PointsQuality.Bronze)]
        [InlineData(99, 100, PointsQuality.Silver)]
        [InlineData(150, 100, PointsQuality.Gold)]
        public void PointsQualityIsTheBestWhosePercentageIsReached(int points, int budget, PointsQuality expected)
        {
            Assert.Equal(expected, Start().GetPointsQuality(points, budget));
        }

        [Fact]
        public void InfluenceOfABuildingWithALegendaryTypeOverridingIt()
        {
            Building lumberjack = Start().GetBuildingByType(BuildingType.Lumberjack);
            LegendaryBuildingType none = LegendaryBuildingType.NONE;
            LegendaryBuildingType legendary = LegendaryBuildingType.Type2;

            // Without a legendary type the base influences hold: Forester 3 with highlight,
            // SawMill -2, and 0 for any building not listed.
            Assert.Equal(3, lumberjack.GetInfluencePointsForBuilding(none, BuildingType.Forester));
            // Type2's override replaces the whole Forester entry, giving 9 points and no
            // highlight, while SawMill, which Type2 does not override, keeps its base -2.
            Assert.Equal(9, lumberjack.GetInfluencePointsForBuilding(legendary, BuildingType.Forester));
            Assert.Equal(-2, lumberjack.GetInfluencePointsForBuilding(legendary, BuildingType.SawMill));
            Assert.Equal(0, lumberjack.GetInfluencePointsForBuilding(none, BuildingType.Well));
            Assert.True(lumberjack.HasHighlightInfluencePointsForBuilding(none, BuildingType.Forester));
            Assert.False(lumberjack.HasHighlightInfluencePointsForBuilding(legendary, BuildingType.Forester));

            // Merged influence works the same way: Type2 adds RoyalForest at 4 with highlight and
            // leaves the base ForestSettlement 5 in place; without the legendary, RoyalForest is
            // 0.
            Assert.Equal(5, lumberjack.GetInfluencePointsForMergedBuilding(legendary, MergedBuildingType.ForestSettlement));
            Assert.Equal(4, lumberjack.GetInfluencePointsForMergedBuilding(legendary, MergedBuildingType.RoyalForest));
            Assert.Equal(0, lumberjack.GetInfluencePointsForMergedBuilding(none, MergedBuildingType.RoyalForest));
            Assert.True(lumberjack.HasHighlightInfluencePointsForMergedBuilding(legendary, MergedBuildingType.RoyalForest));
            Assert.False(lumberjack.HasHighlightInfluencePointsForMergedBuilding(none, MergedBuildingType.RoyalForest));

            // Type2 has no feature override, so forest keeps its base 2 and stays unhighlighted,
            // whereas thicket's biome override of -1 replaces the base 1 and drops its highlight.
            Assert.Equal(2, lumberjack.GetInfluencePointsForMapFeature(legendary, HexCellFeature.forest));
            Assert.False(lumberjack.HasHighlightInfluencePointsForMapFeature(legendary, HexCellFeature.forest));

            Assert.Equal(1, lumberjack.GetInfluencePointsForMapBiome(none, HexCellBiome.thicket));
            Assert.Equal(-1, lumberjack.GetInfluencePointsForMapBiome(legendary, HexCellBiome.thicket));
            Assert.True(lumberjack.HasHighlightInfluencePointsForMapBiome(none, HexCellBiome.thicket));
            Assert.False(lumberjack.HasHighlightInfluencePointsForMapBiome(legendary, HexCellBiome.thicket));
        }

        [Fact]
        public void RangeAndRecyclePointsTakeTheLegendaryOverrides()
        {
            Building lumberjack = Start().GetBuildingByType(BuildingType.Lumberjack);

            Assert.Equal(1, lumberjack.GetRange(LegendaryBuildingType.NONE));
            Assert.Equal(3, lumberjack.GetRange(LegendaryBuildingType.Type2));
            // A legendary range of -1 keeps the building's own; an unknown legendary type is the building.
            Assert.Equal(1, lumberjack.GetRange(LegendaryBuildingType.Type3));
            Assert.Equal(1, lumberjack.GetRange(LegendaryBuildingType.Type5));
            // Recycle points come from the building value's row (2) unless the legendary type
            // gives its own (Type2: 12); a legendary type that is not listed falls back to 2.
            Assert.Equal(2, lumberjack.GetRecyclePoints(LegendaryBuildingType.NONE));
            Assert.Equal(12, lumberjack.GetRecyclePoints(LegendaryBuildingType.Type2));
            Assert.Equal(2, lumberjack.GetRecyclePoints(LegendaryBuildingType.Type5));
        }

        [Fact]
        public void InfluenceTablesByLegendaryType()
        {
            Buildings buildings = Start();
            Building lumberjack = buildings.GetBuildingByType(BuildingType.Lumberjack);

            // With no legendary type the building's own array comes back itself, not a copy.
            Assert.Same(lumberjack.buildingInfluenceTable, lumberjack.GetBuildingInfluenceTable(LegendaryBuildingType.NONE));
            // Legendary tables are separate arrays indexed by the enum's int value, holding the
            // base entries with overrides applied: Type3 overrides nothing yet still shows forest
            // 2, and Type2 shows thicket -1.
            Assert.Equal(9, lumberjack.GetBuildingInfluenceTable(LegendaryBuildingType.Type2)[(int)BuildingType.Forester]);
            Assert.Equal(4, lumberjack.GetMergedBuildingInfluenceTable(LegendaryBuildingType.Type2)[(int)MergedBuildingType.RoyalForest]);
            Assert.Equal(2, lumberjack.GetFeatureInfluenceTable(LegendaryBuildingType.Type3)[(int)HexCellFeature.forest]);
            Assert.Equal(-1, lumberjack.GetBiomeInfluenceTable(LegendaryBuildingType.Type2)[(int)HexCellBiome.thicket]);
            Assert.True(lumberjack.GetBuildingHighlightInfluenceTable(LegendaryBuildingType.NONE)[(int)BuildingType.Forester]);
            Assert.True(lumberjack.GetMergedBuildingHighlightInfluenceTable(LegendaryBuildingType.Type2)[(int)MergedBuildingType.RoyalForest]);
            // The building's own tables are not touched by its legendaries.
            Assert.Equal(3, lumberjack.buildingInfluenceTable[(int)BuildingType.Forester]);
            // The catalogue-level lookup returns the same legendary object as the building's own
            // lookup; a legendary type that is not listed gives null.
            Assert.Same(lumberjack.GetLegendaryBuildingByType(LegendaryBuildingType.Type2), buildings.GetLegendaryBuildingByType(BuildingType.Lumberjack, LegendaryBuildingType.Type2));
            Assert.Null(lumberjack.GetLegendaryBuildingByType(LegendaryBuildingType.Type5));
        }

        [Fact]
        public void EqualityAndConsoleString()
        {
            Buildings buildings = Start();
            Building lumberjack = buildings.GetBuildingByType(BuildingType.Lumberjack);

            // Lookups by name and by type are expected to give buildings that are IsEqualTo each
            // other; null is unequal rather than an error.
            Assert.True(lumberjack.IsEqualTo(buildings.GetBuildingByName("Lumberjack")));
            Assert.False(lumberjack.IsEqualTo(buildings.GetBuildingByType(BuildingType.Forester)));
            Assert.False(lumberjack.IsEqualTo(null));
            // With level 1 the name part starts with two spaces and is padded to 50 characters;
            // the ground type, absent from the JSON, prints as LandNoSwampNoRiver.
            Assert.Equal("  Lumberjack (Type: Lumberjack)".PadRight(50) + "Base Points: 10 / Range: 1 / Ground Type: LandNoSwampNoRiver", lumberjack.ToConsoleString(1));
        }

        [Fact]
        public void OnValidateGivesNewIdsToVariantsWithoutOneOrCopiedFromTheOneBefore()
        {
            // The three prefabs hold an empty ID, an ID to keep and a duplicate of that ID.
            Buildings buildings = Host.Load<Buildings>("""
            { "buildingInfos": [ { "buildingType": 11, "prefabs": [ { "id": "" }, { "id": "kept" }, { "id": "kept" } ] } ] }
            """);
            Host.Validate(buildings);

            var prefabs = buildings.GetBuildingByType(BuildingType.Lumberjack).WeightedPrefabs;
            Assert.False(string.IsNullOrEmpty(prefabs[0].ID));
            Assert.Equal("kept", prefabs[1].ID);
            // The duplicate gets a new ID, the first "kept" keeps its own and the empty one gets
            // one, so all three end up distinct.
            Assert.NotEqual("kept", prefabs[2].ID);
            Assert.Equal(3, prefabs.Select(p => p.ID).Distinct().Count());
        }
    }
}
