/*
 * Checks biome colour and type lookups, validation naming, and how hex cells take their biome and
 * vertex colour, all against one five-entry biome list. Start loads that list through Host.Load,
 * with the test's texture written into the JSON through Host.Ref. It installs the list with
 * Host.Start and returns it, so each test works on a fresh instance. The cell tests build
 * HexCellData only after Start and expect the cells' colours to equal what the installed list
 * reports.
 */
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Biomes and cells.
    public class BiomeTests
    {
        /// <summary>
        /// Only this texture's identity matters: the shader-info test expects the very same object
        /// back.
        /// </summary>
        private readonly Texture2D grassBase = new Texture2D(1, 1);

        private MapBiomes Start()
        {
            // Four of the five entries count as valid; the expected alphas tie grass to the 0.9
            // entry, thicket to 0.5 and hole to 0.2, while sea, which has no alpha given, is
            // expected at 1.
            MapBiomes mapBiomes = Host.Load<MapBiomes>($$"""
            {
              "mapBiomes": [
                { "biomeType": 0 },
                { "biomeType": 2, "previewColor": { "r": 0, "g": 1, "b": 0, "a": 1 }, "biomeShaderInfos": { "baseMap": {{Host.Ref(grassBase)}}, "vertextColorAlpha": 0.9 } },
                { "biomeType": 7, "biomeShaderInfos": { "vertextColorAlpha": 0.5 } },
                { "biomeType": 4, "biomeShaderInfos": { "vertextColorAlpha": 0.2 } },
                { "biomeType": 5 }
              ]
            }
            """);
            Host.Start(c => c.mapBiomes = mapBiomes);
            return mapBiomes;
        }

        [Fact]
        public void VertexColourOfABiomeAndTheBiomeBackFromItsRed()
        {
            MapBiomes mapBiomes = Start();

            Assert.Equal(4, mapBiomes.GetValidMapBiomes().Count);
            // Expected reds step by a quarter, one per valid biome (grass 0.125, thicket 0.375,
            // sea 0.875), and the alpha is the biome's own.
            Assert.Equal(new Color(0.375f, 0f, 0f, 0.5f), mapBiomes.GetBiomeVertexColor(HexCellBiome.thicket));
            Assert.Equal(new Color(0.875f, 0f, 0f, 1f), mapBiomes.GetBiomeVertexColor(HexCellBiome.sea));
            Assert.Equal(HexCellBiome.thicket, mapBiomes.GetBiomeByVertexColorR(mapBiomes.GetBiomeVertexColor(HexCellBiome.thicket).r));
            Assert.Equal(HexCellBiome.sea, mapBiomes.GetBiomeByVertexColorR(0.875f));
            // 0.3 lies between grass's and thicket's reds yet gives NONE, so the red lookup
            // matches a biome's own red, not a band around it.
            Assert.Equal(HexCellBiome.NONE, mapBiomes.GetBiomeByVertexColorR(0.3f));
        }

        [Fact]
        public void ACurrentBiomeGivesItsOwnColourButAHoleOnlyItsAlpha()
        {
            MapBiomes mapBiomes = Start();

            // With grass as the current biome the colour is wholly grass's (red 0.125, alpha 0.9);
            // with hole it keeps thicket's red 0.375 and takes only hole's alpha 0.2.
            Assert.Equal(new Color(0.125f, 0f, 0f, 0.9f), mapBiomes.GetBiomeVertexColor(HexCellBiome.thicket, HexCellBiome.grass));
            Assert.Equal(new Color(0.375f, 0f, 0f, 0.2f), mapBiomes.GetBiomeVertexColor(HexCellBiome.thicket, HexCellBiome.hole));
        }

        [Fact]
        public void BiomesByTypePreviewColourAndShaderInfos()
        {
            MapBiomes mapBiomes = Start();

            Assert.Equal(HexCellBiome.grass, mapBiomes.GetBiomeByType(HexCellBiome.grass).BiomeType);
            Assert.Null(mapBiomes.GetBiomeByType(HexCellBiome.arid));
            Assert.Equal(Color.green, mapBiomes.GetPreviewColorByType(HexCellBiome.grass));
            // A biome not in the list gives clear white and null shader infos rather than an
            // exception.
            Assert.Equal(new Color(1f, 1f, 1f, 0f), mapBiomes.GetPreviewColorByType(HexCellBiome.arid));
            Assert.Same(grassBase, mapBiomes.GetBiomeTexturesByType(HexCellBiome.grass).baseMap);
            Assert.Null(mapBiomes.GetBiomeTexturesByType(HexCellBiome.arid));
        }

        [Fact]
        public void OnValidateNamesBiomesAndTheirTooltipLocaFollowsTheType()
        {
            MapBiomes mapBiomes = Start();
            Host.Validate(mapBiomes);

            // After Host.Validate the name is the type upper-cased in brackets, and the tooltip
            // key is built from the type lower-cased.
            Assert.Equal("[THICKET]", mapBiomes.GetBiomeByType(HexCellBiome.thicket).Name);
            Assert.Equal("hexcellbiome_thicket_tooltip", mapBiomes.GetBiomeByType(HexCellBiome.thicket).TooltipLocaCached);
        }

        /// <summary>
        /// Of these arguments the tests rely on the elevation, the ghost flag, the biome passed in
        /// both biome slots, the blocker, the SE ridge direction and the coordinates' Z of 5.
        /// </summary>
        private static HexCellData Cell(int elevation, bool isGhostCell, HexCellBiome biome, HexCellFeature blocker)
        {
            return new HexCellData(3, 1, 0, new HexCoordinates(2, 5), elevation, 1, isGhostCell, true, false, false, HexDirection.NE, HexDirection.NE,
                Color.black, biome, biome, HexCellBiome.NONE, BuildingType.NONE, MergedBuildingType.NONE, ExtraCardType.NONE,
                HexCellFeature.NONE, HexCellFeature.NONE, blocker, HexDirection.SE, new HexCellTransition[6], MapMarkerType.NONE);
        }

        [Fact]
        public void ABuiltCellTakesItsVertexColourFromTheBiomes()
        {
            MapBiomes mapBiomes = Start();
            HexCellData cell = Cell(2, false, HexCellBiome.thicket, HexCellFeature.mountain);
            cell.SetNeighbor(HexDirection.W, new HexCoordinates(1, 5));

            Assert.Equal(mapBiomes.GetBiomeVertexColor(HexCellBiome.thicket, HexCellBiome.thicket), cell.vertexColor);
            Assert.False(cell.isHalfOrThirdCell);
            Assert.Equal(1, cell.neighbors[(int)HexDirection.W]?.X);
            Assert.Null(cell.neighbors[(int)HexDirection.E]);
            Assert.Equal(HexDirection.SE, cell.mountainRidgeDirection);
            cell.mountainRidgeDirection = null;
            Assert.False(cell.hasMountainRidge);
            Assert.Null(cell.mountainRidgeDirection);
        }

        [Fact]
        public void AGhostCellTurnsHole()
        {
            MapBiomes mapBiomes = Start();
            HexCellData ghost = Cell(2, true, HexCellBiome.grass, HexCellFeature.NONE);

            // The grass passed in gives way to hole as the current biome, while the colour keeps
            // grass's red; a copy stays hole.
            Assert.Equal(HexCellBiome.hole, ghost.currentBiome);
            Assert.Equal(mapBiomes.GetBiomeVertexColor(HexCellBiome.grass, HexCellBiome.hole), ghost.vertexColor);
            Assert.Equal(HexCellBiome.hole, new HexCellData(ghost).currentBiome);
        }

        [Fact]
        public void ACopiedCellUnderWaterTurnsSeaAndLosesItsBlocker()
        {
            MapBiomes mapBiomes = Start();
            // Elevation 0 counts as underwater: the copy is expected to be sea in both biome
            // fields and to lose its mountain blocker, yet to keep its ridge direction and
            // coordinates.
            HexCellData copy = new HexCellData(Cell(0, false, HexCellBiome.thicket, HexCellFeature.mountain));

            Assert.True(copy.IsUnderwater);
            Assert.Equal(HexCellBiome.sea, copy.biome);
            Assert.Equal(HexCellBiome.sea, copy.currentBiome);
            Assert.Equal(HexCellFeature.NONE, copy.blockerType);
            Assert.Equal(mapBiomes.GetBiomeVertexColor(HexCellBiome.sea, HexCellBiome.sea), copy.vertexColor);
            Assert.Equal(HexDirection.SE, copy.mountainRidgeDirection);
            Assert.Equal(5, copy.coordinates.Z);
        }

        [Fact]
        public void ACopiedLakeStaysLakeAndACellAboveWaterKeepsItsBlocker()
        {
            // The returned list is unused; the call is kept for what Host.Start installs, which
            // the other cell tests show cells reading.
            Start();

            // A lake at elevation 0 stays lake instead of turning sea; at elevation 2 neither the
            // biome nor the blocker changes.
            Assert.Equal(HexCellBiome.lake, new HexCellData(Cell(0, false, HexCellBiome.lake, HexCellFeature.NONE)).biome);
            HexCellData dry = new HexCellData(Cell(2, false, HexCellBiome.thicket, HexCellFeature.mountain));
            Assert.Equal(HexCellBiome.thicket, dry.biome);
            Assert.Equal(HexCellFeature.mountain, dry.blockerType);
        }
    }
}
