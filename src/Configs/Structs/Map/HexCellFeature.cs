/*
 * Declares cell features and their visual variants as two enums.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum HexCellFeature
    {
        /// <summary>
        /// Features skip 1 and 2, and river, mountain, boulder and pond sit at 100 and above.
        /// </summary>
        NONE = 0,
        forest = 3,
        game = 4,
        stone = 5,
        iron = 6,
        fish = 7,
        berrybushes = 8,
        predator = 9,
        reed = 10,
        clay = 11,

        river = 100,
        mountain = 103,
        boulder = 104,
        pond = 105,
    }

    public enum HexCellFeatureVariant
    {
        DEFAULT = 0,

        forestBroadleaf = 1,
        forestNeedleleaf = 2,
        forestAnyleaf = 3,
        forestDecal = 4,

        riverStraight = 100,
        riverCurve60 = 101,
        riverCurve120 = 102,
        riverSpring = 103,
        riverEnd = 104,
        /// <summary>
        /// The delta curve variants have no explicit value, so they follow riverEnd as 105 through
        /// 109.
        /// </summary>
        riverDeltaCurve60,
        riverDeltaCurve120,
        riverDeltaCurve180,
        riverDeltaCurve240,
        riverDeltaCurve300
    }
}
