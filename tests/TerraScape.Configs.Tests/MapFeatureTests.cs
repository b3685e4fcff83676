/*
 * Checks map feature lookups on one catalogue. The catalogue holds a forest with four variants
 * that differ by variant type, biome restriction, seasonal event and fallback flag, two more
 * spawnable features at different priorities, and a blocker that may not spawn randomly. Load
 * rebuilds the asset for each test from the objects in the fields, whose instance IDs the JSON
 * refers to. The tests cover lookups by type, name, ID and unlock ID, spawn candidates grouped by
 * priority for a biome and blocker, variant choice for a biome, and the names and IDs that
 * OnValidate fills in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Map features and their variants.
    public class MapFeatureTests
    {
        /// <summary>
        /// xUnit creates a new instance of the test class for each test, so these objects are fresh
        /// every time; their names are what Prefabs reports.
        /// </summary>
        private readonly GameObject broadleaf = new GameObject("Broadleaf");
        private readonly GameObject thicketOnly = new GameObject("ThicketOnly");
        private readonly GameObject christmas = new GameObject("Christmas");
        private readonly GameObject fallback = new GameObject("Fallback");
        private readonly Sprite forestImage = new Sprite();

        private MapFeatures Load()
        {
            return Host.Load<MapFeatures>($$"""
            {
              "mapFeatures": [
                {
                  "name": "Forest", "featureType": 3, "image": {{Host.Ref(forestImage)}}, "previewColor": { "r": 0, "g": 1, "b": 0, "a": 1 },
                  "randomSpawnSettings": { "spawnPrio": 2, "spawnableBiomes": [ 2, 7 ], "canSpawnOnRiver": true },
                  "variants": [
                    { "featureVariant": 1, "prefab": {{Host.Ref(broadleaf)}}, "id": "v-broad", "unlockID": { "id": "u-broad" } },
                    { "featureVariant": 1, "prefab": {{Host.Ref(thicketOnly)}}, "useOnSpecificBiomesOnly": true, "specificBiomes": [ 7 ], "id": "v-thicket" },
                    { "featureVariant": 1, "prefab": {{Host.Ref(christmas)}}, "seasonalEventType": 100, "id": "v-christmas" },
                    { "featureVariant": 2, "prefab": {{Host.Ref(fallback)}}, "useOnSpecificBiomesOnly": true, "specificBiomes": [ 3 ], "useAsFallback": true, "id": "v-fallback" }
                  ]
                },
                { "featureType": 4, "randomSpawnSettings": { "spawnPrio": 2, "spawnableBiomes": [ 2 ] } },
                { "featureType": 5, "randomSpawnSettings": { "spawnPrio": 1, "spawnableBiomes": [ 2, 3 ] } },
                { "featureType": 103, "isBlocker": true, "canBeRandomlySpawned": false, "randomSpawnSettings": { "spawnableBiomes": [ 2 ] } }
              ],
              "mapFeatureNone": { "featureType": 0 }
            }
            """);
        }

        /// <summary>
        /// Reduces variants to their prefab names in the order returned, so the asserts also check
        /// ordering.
        /// </summary>
        private static string[] Prefabs(IEnumerable<MapFeatureVariant> variants) => variants.Select(v => v.Prefab.name).ToArray();

        [Fact]
        public void FeaturesByTypeAndSavedNameWithTheNoneFeatureForNone()
        {
            MapFeatures mapFeatures = Load();

            Assert.Same(mapFeatures.GetMapFeatureByType(HexCellFeature.forest), mapFeatures.GetMapFeatureByName("Forest"));
            Assert.Same(forestImage, mapFeatures.GetMapFeatureByType(HexCellFeature.forest).Image);
            // NONE resolves to the separate mapFeatureNone, which is not in the list that
            // GetAllMapFeatures returns.
            Assert.Equal(HexCellFeature.NONE, mapFeatures.GetMapFeatureByType(HexCellFeature.NONE).FeatureType);
            Assert.DoesNotContain(mapFeatures.GetMapFeatureByType(HexCellFeature.NONE), mapFeatures.GetAllMapFeatures());
            Assert.Null(mapFeatures.GetMapFeatureByType(HexCellFeature.clay));
            Assert.Equal("v-thicket", mapFeatures.GetMapFeatureVariantByID(HexCellFeature.forest, "v-thicket").ID);
            // Searching by ID with an unlock ID finds nothing, because the two keys are kept
            // apart.
            Assert.Null(mapFeatures.GetMapFeatureVariantByID(HexCellFeature.forest, "u-broad"));
            Assert.Equal("v-broad", mapFeatures.GetMapFeatureVariantByUnlockID(HexCellFeature.forest, "u-broad").ID);
            Assert.Null(mapFeatures.GetMapFeatureVariantByUnlockID(HexCellFeature.clay, "u-broad"));
            Assert.Equal(Color.green, mapFeatures.GetPreviewColorByType(HexCellFeature.forest));
            // A feature with no entry gives white with zero alpha.
            Assert.Equal(new Color(1f, 1f, 1f, 0f), mapFeatures.GetPreviewColorByType(HexCellFeature.clay));
        }

        [Fact]
        public void SpawnableFeaturesAreGroupedByPriority()
        {
            MapFeatures mapFeatures = Load();

            // On grass with no blocker, forest and game share priority 2 in list order and stone
            // sits alone at 1. The blocker entry also lists grass but is left out.
            Dictionary<int, List<MapFeature>> onGrass = mapFeatures.GetSpawnableFeaturesTypesForBiomeAndBlocker(HexCellBiome.grass, HexCellFeature.NONE);
            Assert.Equal(new[] { HexCellFeature.forest, HexCellFeature.game }, onGrass[2].Select(f => f.FeatureType));
            Assert.Equal(new[] { HexCellFeature.stone }, onGrass[1].Select(f => f.FeatureType));
            Assert.Equal(2, onGrass.Count);

            // With a river blocker, only forest remains, the one feature allowed to spawn on
            // rivers. A mountain blocker leaves nothing, and no feature lists sea.
            Dictionary<int, List<MapFeature>> onRiver = mapFeatures.GetSpawnableFeaturesTypesForBiomeAndBlocker(HexCellBiome.grass, HexCellFeature.river);
            Assert.Equal(new[] { HexCellFeature.forest }, onRiver.Single().Value.Select(f => f.FeatureType));
            Assert.Empty(mapFeatures.GetSpawnableFeaturesTypesForBiomeAndBlocker(HexCellBiome.grass, HexCellFeature.mountain));
            Assert.Empty(mapFeatures.GetSpawnableFeaturesTypesForBiomeAndBlocker(HexCellBiome.sea, HexCellFeature.NONE));
        }

        [Fact]
        public void VariantsForABiomeHonourSpecificBiomesAndTheSeasonalEvent()
        {
            MapFeatures mapFeatures = Load();
            HexCellFeatureVariant broad = HexCellFeatureVariant.forestBroadleaf;

            // Grass gives only Broadleaf: ThicketOnly is restricted to other biomes, Christmas
            // needs its seasonal event, and Fallback is not chosen.
            Assert.Equal(new[] { "Broadleaf" }, Prefabs(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, broad)));
            Assert.Equal(new[] { "Broadleaf", "ThicketOnly" }, Prefabs(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.thicket, broad)));
            // With the Christmas event passed in, the seasonal variant joins Broadleaf.
            Assert.Equal(new[] { "Broadleaf", "Christmas" }, Prefabs(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, broad, false, SeasonalEventType.christmas)));

            MapFeature forest = mapFeatures.GetMapFeatureByType(HexCellFeature.forest);
            var variants = new List<HexCellFeatureVariant> { broad, HexCellFeatureVariant.forestNeedleleaf };
            // This overload takes the feature itself and a list of variant types. On stony,
            // Fallback joins without any forcing flag, while on thicket it does not, so its own
            // biome list decides the result here. A null list yields an empty result.
            Assert.Equal(new[] { "Broadleaf", "ThicketOnly" }, Prefabs(mapFeatures.GetFeatureVariantForBiome(forest, HexCellBiome.thicket, variants)));
            Assert.Equal(new[] { "Broadleaf", "Fallback" }, Prefabs(mapFeatures.GetFeatureVariantForBiome(forest, HexCellBiome.stony, variants)));
            Assert.Empty(mapFeatures.GetFeatureVariantForBiome(forest, HexCellBiome.stony, null));
        }

        [Fact]
        public void TheFallbackIsUsedOnlyWhenForcedAndNothingElseFits()
        {
            MapFeatures mapFeatures = Load();
            HexCellFeatureVariant needle = HexCellFeatureVariant.forestNeedleleaf;

            // Needleleaf on grass finds nothing unless the forcing flag is set, and then finds
            // only Fallback. With Broadleaf available the flag adds nothing, so the fallback is
            // used only when nothing else fits.
            Assert.Empty(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, needle));
            Assert.Equal(new[] { "Fallback" }, Prefabs(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, needle, true)));
            Assert.Equal(new[] { "Broadleaf" }, Prefabs(mapFeatures.GetFeatureVariantsForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, HexCellFeatureVariant.forestBroadleaf, true)));
            // The random pick follows the same rule: forced gives Fallback, unforced gives null.
            Assert.Equal("Fallback", mapFeatures.GetRandomFeatureVariantForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, needle, true).Prefab.name);
            Assert.Null(mapFeatures.GetRandomFeatureVariantForBiomeByType(HexCellFeature.forest, HexCellBiome.grass, needle));
        }

        [Fact]
        public void ARandomVariantIsOneThatFits()
        {
            MapFeatures mapFeatures = Load();
            MapFeature forest = mapFeatures.GetMapFeatureByType(HexCellFeature.forest);
            var variants = new List<HexCellFeatureVariant> { HexCellFeatureVariant.forestBroadleaf };

            // Thirty draws guard against a lucky pick: every draw must be one of the two variants
            // that fit thicket with Broadleaf. An empty list of types gives null.
            Assert.All(Enumerable.Range(0, 30), _ => Assert.Contains(mapFeatures.GetRandomFeatureVariantForBiome(forest, HexCellBiome.thicket, variants).Prefab.name, new[] { "Broadleaf", "ThicketOnly" }));
            Assert.Null(mapFeatures.GetRandomFeatureVariantForBiome(forest, HexCellBiome.thicket, new List<HexCellFeatureVariant>()));
        }

        [Fact]
        public void OnValidateNamesFeaturesAndVariantsAndGivesIds()
        {
            // The features here have no names, one variant has no ID, and two variants share the
            // ID "a", so everything the asserts read comes from OnValidate.
            MapFeatures mapFeatures = Host.Load<MapFeatures>($$"""
            {
              "mapFeatures": [
                { "featureType": 8, "variants": [ { "featureVariant": 1, "prefab": {{Host.Ref(broadleaf)}}, "id": "a" }, { "prefab": {{Host.Ref(fallback)}}, "id": "a", "useAsFallback": true } ] },
                { "featureType": 103, "isBlocker": true, "variants": [ { "prefab": {{Host.Ref(thicketOnly)}}, "useOnSpecificBiomesOnly": true, "specificBiomes": [ 2, 7 ] } ] }
              ]
            }
            """);
            Host.Validate(mapFeatures);

            // The unnamed feature can be found by the name "Berrybushes" only after OnValidate has
            // run.
            MapFeature berries = mapFeatures.GetMapFeatureByName("Berrybushes");
            MapFeature mountain = mapFeatures.GetMapFeatureByType(HexCellFeature.mountain);
            Assert.Equal("Mountain - BLOCKER", mountain.displayName);
            Assert.Equal("a", berries.Variants[0].ID);
            // The first variant keeps "a" and the duplicate gets a new ID; the missing ID is
            // filled in as well.
            Assert.NotEqual("a", berries.Variants[1].ID);
            Assert.False(string.IsNullOrEmpty(mountain.Variants[0].ID));
            // Variant names take the form "(VARIANT) - [biomes] - prefab " with a trailing space.
            // The biome part appears only for restricted variants, fallbacks get " {FALLBACK}"
            // after that space, leaving two spaces before it, and a variant without a type shows
            // DEFAULT.
            Assert.Equal("(FORESTBROADLEAF) - Broadleaf ", berries.Variants[0].Name);
            Assert.Equal("(DEFAULT) - Fallback  {FALLBACK}", berries.Variants[1].Name);
            Assert.Equal("(DEFAULT) - [grass,thicket] - ThicketOnly ", mountain.Variants[0].Name);
            // Lookup of a variant by name is scoped by feature name, so the same variant name
            // under Mountain finds nothing.
            Assert.Single(mapFeatures.GetMapFeatureVariantsByName("Berrybushes", "(DEFAULT) - Fallback  {FALLBACK}"));
            Assert.Empty(mapFeatures.GetMapFeatureVariantsByName("Mountain", "(DEFAULT) - Fallback  {FALLBACK}"));
            // The tooltip key is built from the feature type in lower case.
            Assert.Equal("hexcellfeature_mountain_tooltip", mountain.TooltipLocaCached);
        }
    }
}
