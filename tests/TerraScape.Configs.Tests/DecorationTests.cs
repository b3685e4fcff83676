/*
 * Loads decoration and transition configs from inline JSON and checks lookups by biome or
 * transition type, weighted random picks, seasonal filtering and the naming done on validation.
 * Each fact builds its configs afresh through the two loaders. xUnit constructs a new instance for
 * every fact, so the three GameObject fields are new each time. Assert.Same therefore compares
 * against exactly the objects embedded with Host.Ref.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Decorations and transitions.
    public class DecorationTests
    {
        private readonly GameObject never = new GameObject("Never");
        private readonly GameObject bush = new GameObject("Bush");
        private readonly GameObject pumpkin = new GameObject("Pumpkin");

        /// <summary>
        /// One grass decoration (biome 2) with three variants: a zero-weight variant that should
        /// never be drawn, a weight-3 bush, and a weight-5 pumpkin tied to seasonal event 102,
        /// which the facts below expect to be read as halloween.
        /// </summary>
        private MapDecorations LoadDecorations()
        {
            return Host.Load<MapDecorations>($$"""
            {
              "mapDecorations": [
                {
                  "biome": 2,
                  "variants": [
                    { "prefab": {{Host.Ref(never)}}, "spawnWeight": 0 },
                    { "prefab": {{Host.Ref(bush)}}, "spawnWeight": 3 },
                    { "prefab": {{Host.Ref(pumpkin)}}, "spawnWeight": 5, "seasonalEventType": 102 }
                  ]
                }
              ]
            }
            """);
        }

        /// <summary>
        /// Two cell transitions and one border cliff. Transition 102 (TerraceWood) has a
        /// zero-weight and a weight-1 variant, and transition 1 (Cliff) has only a zero-weight
        /// variant. The border cliff has type 800 (BorderCliff).
        /// </summary>
        private MapTransitions LoadTransitions()
        {
            return Host.Load<MapTransitions>($$"""
            {
              "cellTransitions": [
                { "transition": 102, "variants": [ { "prefab": {{Host.Ref(never)}}, "spawnWeight": 0 }, { "prefab": {{Host.Ref(bush)}}, "spawnWeight": 1 } ] },
                { "transition": 1, "variants": [ { "prefab": {{Host.Ref(never)}}, "spawnWeight": 0 } ] }
              ],
              "borderCliffs": [ { "transition": 800, "variants": [ { "prefab": {{Host.Ref(pumpkin)}}, "spawnWeight": 2 } ] } ]
            }
            """);
        }

        [Fact]
        public void WeightedRandomDecorationWithASeasonalEvent()
        {
            MapDecorations mapDecorations = LoadDecorations();
            MapDecoration grass = mapDecorations.GetDecorationByBiome(HexCellBiome.grass);

            Assert.Null(mapDecorations.GetDecorationByBiome(HexCellBiome.arid));
            // Without an event the pumpkin is filtered out and the zero-weight variant cannot win,
            // so all fifty draws must return the bush.
            Assert.All(Enumerable.Range(0, 50), _ => Assert.Same(bush, mapDecorations.GetRandomMapDecorationVariant(grass).prefab));
            Assert.All(Enumerable.Range(0, 50), _ => Assert.NotSame(never, mapDecorations.GetRandomMapDecorationVariant(grass, SeasonalEventType.halloween).prefab));
            // Halloween keeps all three variants while christmas drops the pumpkin, giving counts
            // of 3 and 2.
            Assert.Equal(3, grass.GetVariants(SeasonalEventType.halloween).Count);
            Assert.Equal(2, grass.GetVariants(SeasonalEventType.christmas).Count);
            Assert.Null(mapDecorations.GetRandomMapDecorationVariant(null));
        }

        [Fact]
        public void SeasonalEventVariantsAreKnown()
        {
            MapDecoration grass = LoadDecorations().GetDecorationByBiome(HexCellBiome.grass);

            // Only the third variant, the one carrying seasonalEventType, reports itself as
            // seasonal.
            Assert.Equal(new[] { false, false, true }, grass.GetVariants(SeasonalEventType.halloween).Select(v => v.IsSeasonalEventDecorationVariant()));
        }

        [Fact]
        public void OnValidateNamesDecorationAndTransitionVariantsAfterTheirPrefabs()
        {
            MapDecorations mapDecorations = LoadDecorations();
            MapTransitions mapTransitions = LoadTransitions();
            Host.Validate(mapDecorations);
            Host.Validate(mapTransitions);

            // After validation a variant takes its prefab's name followed by a trailing space. A
            // transition or border cliff takes its type name upper-cased in brackets.
            Assert.Equal("Bush ", mapDecorations.GetDecorationByBiome(HexCellBiome.grass).GetVariants()[1].name);
            Assert.Equal("[TERRACEWOOD]", mapTransitions.GetMapTransition(HexCellTransition.TerraceWood).Name);
            Assert.Equal("[BORDERCLIFF]", mapTransitions.GetBorderCliff(HexCellTransition.BorderCliff).Name);
            Assert.Equal("Pumpkin ", mapTransitions.GetBorderCliff(HexCellTransition.BorderCliff).Variants[0].name);
        }

        [Fact]
        public void TransitionsAndBorderCliffsByTypeAndWeightedRandom()
        {
            MapTransitions mapTransitions = LoadTransitions();

            // Both getters reach the same Cliff entry. BorderCliff lives only in the border list
            // and Cliff only in the cell list, so each getter misses the other's type.
            Assert.Same(mapTransitions.GetMapTransition(HexCellTransition.Cliff), mapTransitions.GetCellTransitionByType(HexCellTransition.Cliff));
            Assert.Null(mapTransitions.GetMapTransition(HexCellTransition.BorderCliff));
            Assert.Null(mapTransitions.GetBorderCliff(HexCellTransition.Cliff));
            Assert.Null(mapTransitions.GetCellTransitionByType(HexCellTransition.River));
            // TerraceWood's zero-weight variant is skipped, leaving the weight-1 bush as the only
            // candidate.
            Assert.All(Enumerable.Range(0, 50), _ => Assert.Same(bush, mapTransitions.GetRandomCellTransition(HexCellTransition.TerraceWood).prefab));
            Assert.Same(pumpkin, mapTransitions.GetRandomBorder(HexCellTransition.BorderCliff).prefab);
            // Called without a type, or for a border type with no entry, the picker returns null.
            Assert.Null(mapTransitions.GetRandomCellTransition());
            Assert.Null(mapTransitions.GetRandomBorder(HexCellTransition.BorderCliffWaterfall));
            // All weights zero: nothing to pick.
            Assert.Null(mapTransitions.GetRandomCellTransition(HexCellTransition.Cliff));
            // The count spans both lists: two cell transitions plus one border cliff.
            Assert.Equal(3, mapTransitions.GetAllMapTransitions().Count);
            // Drawing straight from the transition only has to return one of its two configured
            // prefabs.
            Assert.Contains(mapTransitions.GetMapTransition(HexCellTransition.TerraceWood).GetRandomVariant().prefab, new[] { never, bush });
        }

        [Fact]
        public void OnlyWoodAndStoneTerracesAreSpecial()
        {
            // Of the three terrace kinds, only the wood and stone ones are special.
            Assert.True(HexCellTransition.TerraceWood.IsSpecialTransition());
            Assert.True(HexCellTransition.TerraceStone.IsSpecialTransition());
            Assert.False(HexCellTransition.Terrace.IsSpecialTransition());
        }
    }
}
