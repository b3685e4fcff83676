/*
 * Declares hex directions, edge types and two rotation enums.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum HexDirection
    {
        /// <summary>
        /// The six directions take the values 0 to 5 in the order listed, starting at NE.
        /// </summary>
        NE,
        E,
        SE,
        SW,
        W,
        NW,
    }

    public enum HexEdgeType
    {
        Flat,
        Slope,
        Terrace,
        Cliff,
        NONE = 99,
    }

    public enum Rotation
    {
        /// <summary>
        /// Each Rotation value equals its angle divided by 30, so _90degree is 3; RotationStep does
        /// not follow this rule, since its _90degree is 1.
        /// </summary>
        _0degree = 0,
        _30degree = 1,
        _60degree = 2,
        _90degree = 3,
        _120degree = 4,
        _150degree = 5,
        _180degree = 6,
        _210degree = 7,
        _240degree = 8,
        _270degree = 9,
        _300degree = 10,
        _330degree = 11,
    }

    public enum RotationStep
    {
        _60degree = 0,
        _90degree = 1,
        _120degree = 2,
    }
}
