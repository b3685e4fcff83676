/*
 * Groups map generation limits for rivers and lakes, forest chances, and a landscape type paired
 * with an animation curve.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct MapGenConfigs
    {
        public int maxNumberOfRivers;
        public int minRiverLength;
        public int maxRiverLength;
        public int maxRiverNeighborBlocker;
        public int maxLakeSize;

        /// <summary>
        /// These two chances are limited to 0 to 100 in the inspector, unlike the 0 to 1 range of
        /// FeatureSpawnChances.
        /// </summary>
        [SerializeField, Range(0f, 100f)] public float mixedForestChance;
        [SerializeField, Range(0f, 100f)] public float broadleafForestChance;
    }

    [Serializable]
    public struct LandscapeConfigurations
    {
        public LandscapeType landscapeType;
        public AnimationCurve curve;
    }

    [Serializable]
    public enum LandscapeType
    {
        /// <summary>
        /// Landscape types have implicit values 0 to 12 in declaration order.
        /// </summary>
        Flat,
        Island,
        Mountain,
        Lake,
        Ring,
        Balanced,
        MountainRange,
        Coast,
        Sea,
        Marshes,
        Rivers,
        Forests,
        Plains
    }
}
