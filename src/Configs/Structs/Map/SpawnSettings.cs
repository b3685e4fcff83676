/*
 * Holds random spawn settings: a priority limited to 1 to 5 in the inspector, the biomes where
 * spawning is allowed, and whether a river cell is allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct RandomSpawnSettings
    {
        [Range(1, 5), Tooltip("Used to determine prio of features if they are spawnable at the same biome - higher prio is spwaned 'first'")] public int spawnPrio;
        public List<HexCellBiome> spawnableBiomes;
        public bool canSpawnOnRiver;
    }
}
