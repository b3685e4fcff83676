/*
 * Defines extra card categories and concrete extra card types, plus a serializable record that
 * unlocks one extra card type by the keep's level, shaped like DeckUnlockData.
 */
using System;
using MyBox;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public enum ExtraCardCategory
    {
        /// <summary>
        /// Category numbers skip 5 and then jump to 10 and 99; nothing in this file links a
        /// category to the card types below.
        /// </summary>
        NONE = 0,
        Demolish = 1,
        AddRessource = 2,
        ChangeBiome = 3,
        Terraform = 4,
        AddBlocker = 6,
        Remove = 7,

        SpecialBuilding = 10,
        NormalBuilding = 11,
        LegendaryBuilding = 12,

        Other = 99
    }

    [Serializable]
    public enum ExtraCardType
    {
        /// <summary>
        /// Card types are grouped in numeric blocks: removals 1 to 4, terraforming 10 and 11,
        /// PickBuilding 20, features 30 to 37, biomes 40 to 47, blockers 50 to 53, named buildings
        /// 100 to 103, and numbered buildings 200 to 219.
        /// </summary>
        NONE = 0,

        RemoveBuilding = 1,
        RemoveMergedBuilding = 2,
        RemoveFeature = 3,
        RemoveBlocker = 4,

        TerraformUp = 10,
        TerraformDown = 11,

        PickBuilding = 20,
        AddFeatureForest = 30,
        AddFeatureGame = 31,
        AddFeatureStone = 32,
        AddFatureIron = 33,
        AddFeatureFish = 34,
        AddFeatureBerrybushes = 35,
        AddFeatureReed = 36,
        AddFeatureClay = 37,

        SetBiomeGrass = 40,
        SetBiomeCoast = 41,
        SetBiomeStony = 42,
        SetBiomeArid = 43,
        SetBiomePaved = 44,
        SetBiomeRural = 45,
        SetBiomeSwamp = 46,
        SetBiomeThicket = 47,

        AddBlockerMountain = 50,
        AddBlockerPredator = 51,
        AddBlockerBoulder = 52,
        AddBlockerPond = 53,

        BuildingMonestary = 100,
        BuildingStorehouse = 101,
        BuildingGranary = 102,
        BuildingTreasury = 103,

        Building01 = 200,
        Building02 = 201,
        Building03 = 202,
        Building04 = 203,
        Building05 = 204,
        Building06 = 205,
        Building07 = 206,
        Building08 = 207,
        Building09 = 208,
        Building10 = 209,
        Building11 = 210,
        Building12 = 211,
        Building13 = 212,
        Building14 = 213,
        Building15 = 214,
        Building16 = 215,
        Building17 = 216,
        Building18 = 217,
        Building19 = 218,
        Building20 = 219,
    }

    [Serializable]
    public struct ExtraUnlockData
    {
        public ExtraCardType extraType;
        public bool unlockByKeep;
        /// <summary>
        /// Both level fields are shown only when unlockByKeep is set, and despite the tooltip
        /// wording they apply to this record's extraType.
        /// </summary>
        [SerializeField, ConditionalField("unlockByKeep"), Tooltip("The deck is unlocked when the player's keep reaches this level")] public int keepUnlockLevel;
        [SerializeField, ConditionalField("unlockByKeep"), Tooltip("The deck is locked again when the player's keep reaches this level")] public int keepLockedAgainLevel;
    }
}
