/*
 * Lists the kinds of transition between cells, grouped in numeric blocks from NONE at 0 to
 * UNDEFINED at 999.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum HexCellTransition
    {
        NONE = 0,
        Cliff = 1,
        CliffWaterfall = 2,

        Terrace = 100,
        TerraceRiver = 101,
        TerraceWood = 102,
        TerraceStone = 103,

        Flat = 200,

        River = 400,
        MountainRidge = 500,

        BorderCliff = 800,
        BorderCliffWaterfall = 801,

        UNDEFINED = 999
    }
}
