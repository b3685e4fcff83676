/*
 * Pairs a points quality, ordered from BurntWood at -1 up to Diamond at 4, with an integer
 * percentage.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum PointsQuality
    {
        BurntWood = -1,
        Wood = 0,
        Bronze = 1,
        Silver = 2,
        Gold = 3,
        Diamond = 4,
    }

    [Serializable]
    public struct BuildingPointQuality
    {
        public PointsQuality pointsQuality;
        public int percentage;
    }
}
