/*
 * Names the marker colors and pairs each one with a mesh color and a decal color.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MapMarkerColorType
        {
        /// <summary>
        /// Values jump from 6 to 10 for black and white.
        /// </summary>
        NONE = 0,
            blue = 1,
            green = 2,
        turqoise = 3,
            pink = 4,
            red = 5,
            orange = 6,
            black = 10,
            white = 11,
        }

        [Serializable]
        public struct MapMarkerColor
        {
            public MapMarkerColorType mapMarkerColorType;

            public Color meshColor;
            public Color decalColor;
        }
    }
