/*
 * Declares ground types as explicit values grouped in numeric blocks, so declaration order never
 * decides a number.
 */
using UnityEngine;

namespace TerraScape.Configs
{
    public enum GroundType
    {
        /// <summary>
        /// Values 99 to 102 cover built states, 200 to 204 features and blockers, 301 to 320 land
        /// and water combinations, 400 to 403 unbuilt states, 500 to 507 unbuilt land excluding one
        /// biome, and 800 and 999 stand apart.
        /// </summary>
        LandNoSwampNoRiver = 0,
        Water = 1,
        River = 2,
        Swamp = 3,
        WaterOrSwamp = 4,
        LandNoRiver = 5,
        Built = 99,
        BuiltBuilding = 100,
        BuiltMergedBuilding = 101,
        BuiltExtra = 102,
        Feature = 200,
        Blocker = 201,
        NoBlocker = 202,
        NoFeature = 203,

        BlockerNoRiver = 204,

        LandNoRiverHigher1 = 301,
        LandNoRiverLower5 = 302,
        LandNoFeature = 303,
        LandNoSwampAndRiver = 304,
        LandNoSwampAndRiverNoFeature = 305,
        /// <summary>
        /// This member is 309, yet it sits between 305 and 306, so the source order is not the
        /// numeric order.
        /// </summary>
        LandNoSwampNoRiverNoFeature = 309,
        LandAndSwampAndRiver = 306,
        LandAndSwampAndRiverNoFeature = 307,
        LandAndSwampNoRiver = 310,
        LandAndSwampNoRiverNoFeature = 311,

        WaterNoFeature = 320,

        Unbuilt = 400,
        UnbuiltNoBlocker = 401,
        NoBuilding = 402,
        NoBuildingNoBlocker = 403,

        UnbuiltLandNoBlockerNoArid = 500,
        UnbuiltLandNoBlockerNoGrass = 501,
        UnbuiltLandNoBlockerNoCoast = 502,
        UnbuiltLandNoBlockerNoStony = 503,
        UnbuiltLandNoBlockerNoThicket = 504,
        UnbuiltLandNoBlockerNoSwamp = 505,
        UnbuiltLandNoBlockerNoPaved = 506,
        UnbuiltLandNoBlockerNoRural = 507,

        Marked = 800,
        All = 999,
    }
}
