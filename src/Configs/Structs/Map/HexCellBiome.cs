/*
 * Lists cell biomes with explicit values: NONE at 0, named biomes from 1 to 12, and undefined at
 * 99.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum HexCellBiome
    {
        NONE = 0,
        coast = 1,
        grass = 2,
        stony = 3,
        hole = 4,
        sea = 5,
        swamp = 6,
        thicket = 7,
        arid = 8,
        dirt = 9,
        rural = 10,
        paved = 11,
        lake = 12,

        undefined = 99,
    }
}
