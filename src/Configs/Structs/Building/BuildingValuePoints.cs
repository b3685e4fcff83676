/*
 * Defines building types, building value tiers, and a serializable record of points, recycle
 * points and a penalty for one value tier.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum BuildingType
    {
        /// <summary>
        /// Every member has an explicit value and the list is alphabetical, not numeric, so the
        /// numbers are what stored data refers to; renaming a member leaves assets intact, but
        /// changing a number remaps them.
        /// </summary>
        NONE = 0,
        Academy = 38,
        AlchemistLab = 39,
        ArtGallery = 61,
        Bakery = 36,
        Bathhouse = 57,
        Beekeeper = 37,
        Blacksmith = 3,
        BoatBuilder = 23,
        Brewery = 7,
        BuilderGuild = 31,
        Butcher = 52,
        Carpenter = 58,
        Cattle = 50,
        Chapel = 10,
        CharcoalBurner = 32,
        Church = 22,
        Contor = 65,
        Cottage = 9,
        Fishery = 12,
        FishingBoat = 27,
        FishTrap = 28,
        Flax = 53,
        Forester = 6,
        Garden = 19,
        Gatherer = 35,
        GrainField = 2,
        Granary = 29,
        HaulingStation = 30,
        Herbalist = 70,
        Houses = 21,
        HopField = 8,
        Hospital = 40,
        HuntingLodge = 13,
        Inventor = 41,
        IronMine = 5,
        IronSmelter = 33,
        Keep = 16,
        Lighthouse = 64,
        Lumberjack = 11,
        Market = 15,
        Monastery = 26,
        Orchard = 34,
        PeatDigger = 67,
        Potter = 59,
        Quarry = 4,
        ReedCutter = 69,
        RushWeaver = 68,
        SawMill = 18,
        School = 63,
        Sheep = 55,
        ShellfishFarm = 51,
        Stonemason = 24,
        Storehouse = 14,
        Tanner = 56,
        Tavern = 20,
        Tailor = 54,
        Theater = 62,
        Townhall = 60,
        Treasury = 25,
        WatchTower = 66,
        Well = 17,
        WindMill = 1,
    }

    [Serializable]
    public enum BuildingValue
    { 
        /// <summary>
        /// Value tiers run from Wood at 0 to Amethyst at 5, so an unset field reads as Wood.
        /// </summary>
        Wood = 0,
        Stone = 1,
        Bronze = 2,
        Silver = 3,
        Gold = 4,
        Amethyst = 5,
    }

    [Serializable]
    public struct BuildingValuePoints
    {
        [SerializeField] public BuildingValue buildingValue;
        [SerializeField] public int points;
        [SerializeField] public int recyclePoints;
        /// <summary>
        /// The tooltip asks for a negative number such as -20; the field accepts any int, so the
        /// sign depends on what is entered in the inspector.
        /// </summary>
        [SerializeField, Tooltip("Configure negative (e.g. -20)")] public int penalty;
    }
}
