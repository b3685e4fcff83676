/*
 * Loads a two-entry merged-building config from inline JSON and checks the lookups by type, name,
 * contained building, blocker and prefab variant. It then checks formation geometry: rotation,
 * mirroring, equality against similarity, blocker validity, weighted prefab choice, and the names
 * and IDs that validation fills in. Each test calls Load again, so validation or rotation in one
 * test cannot leak into another. A formation is one center element plus six outer elements, and
 * outerElements is indexed by HexDirection taken as an int.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Merged buildings and their formations.
    public class MergedBuildingTests
    {
        /// <summary>
        /// An element JSON with no fields set. The other two helpers set isEmpty to false
        /// explicitly, and this one leaves it at its default.
        /// </summary>
        private const string Empty = "{}";
        /// <summary>
        /// The enum is cast to int because the JSON stores enums as numbers. With $$ raw strings,
        /// {{ }} interpolates and single braces stay literal JSON.
        /// </summary>
        private static string Building(BuildingType type) => $$"""{ "isEmpty": false, "buildingType": {{(int)type}} }""";
        private static string Blocker(HexCellFeature type) => $$"""{ "isEmpty": false, "isBlocker": true, "blockerType": {{(int)type}} }""";
        /// <summary>
        /// Callers pass exactly six outer elements, in outerElements index order.
        /// </summary>
        private static string Formation(string center, params string[] outer) => $$"""{ "centerElement": {{center}}, "outerElements": [ {{string.Join(", ", outer)}} ] }""";

        /// <summary>
        /// Assert.Same against these instances proves that the loaded prefab references are these
        /// objects and not copies.
        /// </summary>
        private readonly GameObject hut = new GameObject("Hut");
        private readonly GameObject camp = new GameObject("Camp");

        /// <summary>
        /// Forest Settlement (type 11) can be mirrored. Its plain formation has the Forester at
        /// outer slot 0 and the mountain at slot 2. The mirrored one has them at slots 5 and 3.
        /// Royal Forest has the outer slots [forest, Lumberjack, Lumberjack, empty, pond, empty].
        /// Hut weighs 0 and camp weighs 2.
        /// </summary>
        private MergedBuildings Load()
        {
            return Host.Load<MergedBuildings>($$"""
            {
              "mergedBuildingInfos": [
                {
                  "mergedBuildingType": 11, "mergedBuildingName": "Forest Settlement", "formationCanBeMirrored": true,
                  "formation": {{Formation(Building(BuildingType.Lumberjack), Building(BuildingType.Forester), Empty, Blocker(HexCellFeature.mountain), Empty, Empty, Empty)}},
                  "mirroredFormation": {{Formation(Building(BuildingType.Lumberjack), Empty, Empty, Empty, Blocker(HexCellFeature.mountain), Empty, Building(BuildingType.Forester))}},
                  "prefabs": [
                    { "prefab": {{Host.Ref(hut)}}, "weight": 0, "id": "v-hut" },
                    { "prefab": {{Host.Ref(camp)}}, "weight": 2, "id": "v-camp" }
                  ]
                },
                {
                  "mergedBuildingType": 14, "mergedBuildingName": "Royal Forest",
                  "formation": {{Formation(Building(BuildingType.Forester), Blocker(HexCellFeature.forest), Building(BuildingType.Lumberjack), Building(BuildingType.Lumberjack), Empty, Blocker(HexCellFeature.pond), Empty)}},
                  "prefabs": [ { "prefab": {{Host.Ref(hut)}}, "weight": 1 } ]
                }
              ]
            }
            """);
        }

        /// <summary>
        /// Name lookup is case-sensitive. The Forester count is 2 because Royal Forest holds it as
        /// its center and Forest Settlement as an outer element, so the center counts too. A
        /// building in no formation gives an empty list, not null. A missing variant ID gives null
        /// and index -1.
        /// </summary>
        [Fact]
        public void MergedBuildingsByTypeNameBuildingBlockerAndVariant()
        {
            MergedBuildings mergedBuildings = Load();

            Assert.Equal("Royal Forest", mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest).MergedBuildingName);
            Assert.Null(mergedBuildings.GetMergedBuildingByType(MergedBuildingType.Citadel));
            Assert.Equal(MergedBuildingType.ForestSettlement, mergedBuildings.GetMergedBuildingByName("Forest Settlement").MergedBuildingType);
            Assert.Null(mergedBuildings.GetMergedBuildingByName("forest settlement"));
            Assert.Equal(2, mergedBuildings.GetMergedBuildingsWithBuilding(BuildingType.Forester).Count);
            Assert.Empty(mergedBuildings.GetMergedBuildingsWithBuilding(BuildingType.Well));
            Assert.Equal(MergedBuildingType.ForestSettlement, mergedBuildings.GetMergedBuildingsWithBlocker(HexCellFeature.mountain).Single().MergedBuildingType);
            Assert.Same(camp, mergedBuildings.GetMergedBuildingVariant(MergedBuildingType.ForestSettlement, "v-camp")?.GetPrefab());
            Assert.Null(mergedBuildings.GetMergedBuildingVariant(MergedBuildingType.ForestSettlement, "v-none"));
            Assert.Equal(1, mergedBuildings.GetMergedBuildingVariantIndex(MergedBuildingType.ForestSettlement, "v-camp"));
            Assert.Equal(-1, mergedBuildings.GetMergedBuildingVariantIndex(MergedBuildingType.ForestSettlement, "v-none"));
        }

        /// <summary>
        /// The two Lumberjacks come back once, after the center's Forester. The blocker list is not
        /// set in the JSON, so these asserts rely on its default containing pond but not forest.
        /// Forest at slot 0 and the empty slot 3 are both invalid, while the pond at slot 4 and the
        /// building at slot 1 are valid.
        /// </summary>
        [Fact]
        public void FormationBuildingsAndOnlyValidBlockers()
        {
            MergedBuildings mergedBuildings = Load();
            MergedBuilding royalForest = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest);

            Assert.Equal(new[] { BuildingType.Forester, BuildingType.Lumberjack }, royalForest.GetBuildingsInFormation());
            Assert.Equal(new[] { HexCellFeature.pond }, royalForest.GetBlockersInFormation(mergedBuildings.ValidBlockersForMBFormations));
            Assert.True(royalForest.Formation.outerElements[1].IsValidElement(mergedBuildings.ValidBlockersForMBFormations));
            Assert.False(royalForest.Formation.outerElements[0].IsValidElement(mergedBuildings.ValidBlockersForMBFormations));
            Assert.True(royalForest.Formation.outerElements[4].IsValidElement(mergedBuildings.ValidBlockersForMBFormations));
            Assert.False(royalForest.Formation.outerElements[3].IsValidElement(mergedBuildings.ValidBlockersForMBFormations));
        }

        /// <summary>
        /// Outer element i lands at slot (direction + i) % 6. For a direction value of 2, element 5
        /// lands at slot 1. Assert.Same shows that rotation reuses the element objects, keeps the
        /// center, and records the direction.
        /// </summary>
        [Theory]
        [InlineData(HexDirection.NE)]
        [InlineData(HexDirection.E)]
        [InlineData(HexDirection.SE)]
        [InlineData(HexDirection.SW)]
        [InlineData(HexDirection.W)]
        [InlineData(HexDirection.NW)]
        public void RotatingMovesEachOuterElementByTheDirection(HexDirection direction)
        {
            MergedBuildingFormation formation = Load().GetMergedBuildingByType(MergedBuildingType.ForestSettlement).Formation;
            MergedBuildingFormation rotated = formation.GetRotated(direction);

            for (int i = 0; i < 6; i++)
            {
                Assert.Same(formation.outerElements[i], rotated.outerElements[((int)direction + i) % 6]);
            }
            Assert.Same(formation.centerElement, rotated.centerElement);
            Assert.Equal(direction, rotated.rotation);
        }

        /// <summary>
        /// Twelve formations means six rotations each of the plain and the mirrored formation.
        /// Royal Forest cannot be mirrored, so it gets six. Rotating by E moves the mirrored
        /// mountain from slot 3 to slot 4. These asserts also pin the mirrored E rotation to list
        /// index 3.
        /// </summary>
        [Fact]
        public void RotatedFormationsCoverEveryDirectionAndTheMirroredOnes()
        {
            MergedBuildings mergedBuildings = Load();
            MergedBuilding settlement = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.ForestSettlement);

            var rotated = settlement.GetRotatedFormations();
            Assert.Equal(12, rotated.Count);
            Assert.Equal(6, mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest).GetRotatedFormations().Count);
            Assert.True(rotated[3].IsEqualTo(settlement.GetRotatedFormation(HexDirection.E, true)));
            Assert.Equal(HexCellFeature.mountain, settlement.GetRotatedFormation(HexDirection.E, true).outerElements[4].blockerType);
            Assert.False(rotated[2].IsEqualTo(rotated[3]));
        }

        /// <summary>
        /// Similar means equal under some rotation. The SW rotation of Forest Settlement is similar
        /// to it, but not equal, because the layout is not rotation-symmetric. The copy constructor
        /// gives an equal formation. A null argument yields false rather than an exception.
        /// </summary>
        [Fact]
        public void SimilarMeansEqualUnderSomeRotation()
        {
            MergedBuildings mergedBuildings = Load();
            MergedBuildingFormation settlement = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.ForestSettlement).Formation;
            MergedBuildingFormation royalForest = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest).Formation;

            Assert.True(settlement.GetRotated(HexDirection.SW).IsSimilarTo(settlement));
            Assert.False(settlement.GetRotated(HexDirection.SW).IsEqualTo(settlement));
            Assert.True(settlement.IsEqualTo(new MergedBuildingFormation(settlement)));
            Assert.False(settlement.IsSimilarTo(royalForest));
            Assert.False(settlement.IsSimilarTo(null));
        }

        /// <summary>
        /// Across 100 draws the weight-0 hut is never picked. A config with a single prefab always
        /// returns index 0.
        /// </summary>
        [Fact]
        public void RandomPrefabIndexNeverPicksAZeroWeight()
        {
            MergedBuildings mergedBuildings = Load();
            MergedBuilding settlement = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.ForestSettlement);

            Assert.All(Enumerable.Range(0, 100), _ => Assert.Equal(1, settlement.GetRandomPrefabIndex()));
            Assert.Equal(0, mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest).GetRandomPrefabIndex());
        }

        /// <summary>
        /// Validate sets prefabName from the GameObject's name and fills a missing ID with a GUID,
        /// while keeping the ID "v-camp" already set. The center is named "Building: X". Outer
        /// names are prefixed with the direction and a tab.
        /// </summary>
        [Fact]
        public void OnValidateNamesTheElementsAndPrefabsAndGivesIds()
        {
            MergedBuildings mergedBuildings = Load();
            MergedBuilding royalForest = mergedBuildings.GetMergedBuildingByType(MergedBuildingType.RoyalForest);
            Host.Validate(mergedBuildings);

            Assert.Equal("Hut", royalForest.WeightedPrefabs[0].prefabName);
            Assert.True(Guid.TryParse(royalForest.WeightedPrefabs[0].ID, out _));
            Assert.Equal("v-camp", mergedBuildings.GetMergedBuildingByType(MergedBuildingType.ForestSettlement).WeightedPrefabs[1].ID);
            Assert.Equal("Building: Forester", royalForest.Formation.centerElement.name);
            Assert.Equal("NE\tBlocker: forest", royalForest.Formation.outerElements[0].name);
            Assert.Equal("W\tBlocker: pond", royalForest.Formation.outerElements[4].name);
            Assert.Equal("NW\tBuilding: Forester", mergedBuildings.GetMergedBuildingByType(MergedBuildingType.ForestSettlement).MirroredFormation.outerElements[5].name);

            // An entry without prefabs still validates, and its elements are still named.
            MergedBuildings withoutPrefabs = Host.Load<MergedBuildings>($$"""{ "mergedBuildingInfos": [ { "formation": {{Formation(Building(BuildingType.Forester), Empty, Empty, Empty, Empty, Empty, Empty)}} } ] }""");
            Host.Validate(withoutPrefabs);
            Assert.Equal("Building: Forester", withoutPrefabs.GetAllMergedBuildings()[0].Formation.centerElement.name);
        }
    }
}
