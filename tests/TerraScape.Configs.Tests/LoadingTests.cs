/*
 * Checks how Configurations is brought up. Host.Start installs a fresh instance as the shared
 * Configurations._configs, InitData then builds each building's influence tables, and a later
 * InitStaticConfigs call from another instance leaves the installed one in place.
 */
using Xunit;

namespace TerraScape.Configs.Tests
{
    public class LoadingTests
    {
        /// <summary>
        /// One building of value 1, which the value-point table turns into 20 base points. Its
        /// legendary entry overrides only the feature influence, raising it from 2 to 6 and marking
        /// it highlighted.
        /// </summary>
        private const string BuildingsJson = """
        {
          "buildingValuePoints": [ { "buildingValue": 1, "points": 20, "recyclePoints": 4 } ],
          "buildingInfos": [
            {
              "buildingName": "Lumberjack", "buildingType": 11, "buildingValue": 1,
              "buildingInfluences": [ { "buildingType": 6, "points": 3, "highlight": true } ],
              "mapFeatureInfluences": [ { "featureType": 3, "points": 2 } ],
              "mapBiomeInfluences": [ { "biomeType": 7, "points": 1 } ],
              "legendaryBuildings": [
                { "legendaryBuildingType": 1, "mapFeatureInfluenceOverride": [ { "featureType": 3, "points": 6, "highlight": true } ] }
              ]
            }
          ]
        }
        """;

        [Fact]
        public void InitDataBuildsInfluenceTablesWithLegendaryOverridesOnTop()
        {
            Configurations configurations = Host.Start(c => c.buildings = Host.Load<Buildings>(BuildingsJson));
            // InitData must follow Start: the lookups below read through the shared _configs that
            // Start installed.
            configurations.InitData();

            Building lumberjack = Configurations._configs.buildings.GetBuildingByType(BuildingType.Lumberjack);
            Assert.Same(configurations, Configurations._configs);
            Assert.Equal(20, lumberjack.BasePoints);
            Assert.Equal(2, lumberjack.GetInfluencePointsForMapFeature(LegendaryBuildingType.NONE, HexCellFeature.forest));
            Assert.Equal(6, lumberjack.GetInfluencePointsForMapFeature(LegendaryBuildingType.Type1, HexCellFeature.forest));
            Assert.False(lumberjack.HasHighlightInfluencePointsForMapFeature(LegendaryBuildingType.NONE, HexCellFeature.forest));
            Assert.True(lumberjack.HasHighlightInfluencePointsForMapFeature(LegendaryBuildingType.Type1, HexCellFeature.forest));
            // Not overridden: the legendary keeps the building's own influence.
            Assert.Equal(3, lumberjack.GetInfluencePointsForBuilding(LegendaryBuildingType.Type1, BuildingType.Forester));
            Assert.Equal(1, lumberjack.GetInfluencePointsForMapBiome(LegendaryBuildingType.Type1, HexCellBiome.thicket));
        }

        [Fact]
        public void InitStaticConfigsKeepsTheFirstInstance()
        {
            Configurations first = Host.Start(c => { });
            Configurations second = Host.Load<Configurations>("{}");
            // The second instance calls InitStaticConfigs while _configs already holds the first,
            // so the shared reference stays unchanged.
            second.InitStaticConfigs();

            Assert.Same(first, Configurations._configs);
        }
    }
}
