/*
 * Declares merged building types, legendary building types, and the ways a merged building's
 * points can be positioned.
 */
using System;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MergedBuildingType
    {
        /// <summary>
        /// Members are alphabetical but carry explicit values from 1 to 27, so the source order has
        /// no meaning, and 13 is unused.
        /// </summary>
        NONE = 0,
        Cathedral = 3,
        Citadel = 16,
        CityDistrict = 2,
        CityPark = 23,
        EngineerWorkshop = 7,
        Farmstead = 4,
        FishFarm = 5,
        FishingOutpost = 17,
        ForestSettlement = 11,
        FruitFarm = 21,
        GreaterMill = 18,
        Henge = 26,
        Hospital = 24,
        LiqorDistillery = 9,
        Longhouse = 1,
        ManorFarm = 8,
        MiningCamp = 15,
        MiningSettlement = 12,
        OxMill = 19,
        PondFarm = 27,
        Ropery = 22,
        RoyalForest = 14,
        Sanctuary = 25,
        Shieling = 20,
        TradeDistrict = 10,
        Vineyard = 6,
    }

    public enum LegendaryBuildingType
    {
        NONE = 0,
        Type1 = 1,
        Type2 = 2,
        Type3 = 3,
        Type4 = 4,
        Type5 = 5,
    }

    [Serializable]
    public enum MergedBuildingPointsPosition
    {
        /// <summary>
        /// rangeCellAverage is 0, so an unset field reads as rangeCellAverage.
        /// </summary>
        rangeCellAverage = 0,
        mergedBuildingCenter = 1,
    }
}
