/*
 * Pairs a cell feature with a spawn chance that the inspector limits to 0 to 1.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct FeatureSpawnChances
    {
        public HexCellFeature featureType;
        [Range(0f, 1f)]
        public float spawnChance;
    }
}
