/*
 * Declares map shapes and, for each shape, numeric settings for a mask threshold, two edges, an
 * optional middle landmass and Perlin noise.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MapShape
    {
        Shape1 = 0,
        Shape2 = 1,
        Shape3 = 2,
        Shape4 = 3,
        Shape5 = 4,
        Shape6 = 5,
        /// <summary>
        /// The debug shapes sit at 1000 and 1001, away from the regular shapes at 0 to 5.
        /// </summary>
        DEBUG_EMPTY = 1_000,
        DEBUG_GHOST = 1_001
    }

    [Serializable]
    public struct MapShapeConfigurations
    {
        public MapShape mapShape;
        public float maskThreshold;
        public float edge0;
        public float edge1;
        public bool addMiddleLandmass;
        public float perlinThreshold;
        public float perlinScale;
        public int perlinOffset;
    }
}
