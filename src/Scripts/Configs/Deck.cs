/*
 * Describes one deck: its look, its balancing values, which building types it offers from which
 * deck level, and which other decks it depends on. The level queries resolve each DeckBuilding's
 * type through the shared Configurations._configs.buildings table and keep only buildings whose
 * MainBuildingInDeck equals this deck's type. Configurations.InitStaticConfigs must therefore have
 * run first. Unlock levels are multiplied by a game-speed multiplier and truncated to int in every
 * comparison. DeckBuilding and GuaranteedBuilding are the serialized entries of the two building
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class Deck
    {
        [SerializeField] string deckName = "";
        [SerializeField] string deckLoca = "";

        [SerializeField] public DeckType deckType;
        [SerializeField] Sprite image;
        [SerializeField] Sprite imageDisabled;
        [SerializeField] Color color;
        [SerializeField] Color tintColor;

        [Header("Balancing")]
        [Tooltip("The deck starts with this level/value to guarantee that at least one building can spawn on deck level 0")]
        [SerializeField] int startDeckLevel;
        [SerializeField] [Tooltip("If checked this deck can be random selected by the player; untick if the deck might be a special that can be only granted on special event e.g.")] bool randomSelectable = true;

        [Header("Buildings")]
        [SerializeField][ArrayElementTitle("buildingType", "deckUnlockLevel", "pickAfterCards")][Tooltip("Default buildings within this deck")]
        List<DeckBuilding> deckBuildings = new List<DeckBuilding>();
        [SerializeField][ArrayElementTitle("buildingType")][Tooltip("Buildings that are guraranteed when the player choses this deck;they are guaranteed even if the current deck level is not higher than the building's value")]
        List<GuaranteedBuilding> guaranteedBuildings = new List<GuaranteedBuilding>();

        [Header("Dependencies")]
        [SerializeField] List<DeckType> deckDependenciesAnd = new List<DeckType>();
        [SerializeField] List<DeckType> deckDependenciesOr = new List<DeckType>();

        [Header("Additional Infos")]
        [SerializeField] string deckDescriptionLoca = "";
        [SerializeField][Tooltip("Configure on which Biomes on which this deck focusses on - only for UI")] List<HexCellBiome> deckBiomeSynergies = new List<HexCellBiome>();
        [SerializeField][Tooltip("Configure on which Features on which this deck focusses on - only for UI")] List<HexCellFeature> deckFeaturesSynergies = new List<HexCellFeature>();


        //------------------------------------------------------------------------

        public string DeckName => deckName;

        public DeckType DeckType => deckType;

        public string DeckLoca => deckLoca;

        public Sprite Image => image;

        public Sprite ImageDisabled => imageDisabled;

        public Color Color => color;

        public Color TintColor => tintColor;

        public int StartDeckLevel => startDeckLevel;

        public bool RandomSelectable => randomSelectable;

        public List<DeckBuilding> DeckBuildings => deckBuildings;

        public List<GuaranteedBuilding> GuaranteedBuildings => guaranteedBuildings;

        public List<DeckType> DeckDependenciesAnd => deckDependenciesAnd;

        /// <summary>
        /// Both dependency checks treat a null list the same as an empty one, so an unassigned list
        /// means no dependency.
        /// </summary>
        public bool HasDeckDependencyAnd => deckDependenciesAnd != null && deckDependenciesAnd.Count > 0;

        public List<DeckType> DeckDependenciesOr => deckDependenciesOr;

        public bool HasDeckDependencyOr => deckDependenciesOr != null && deckDependenciesOr.Count > 0;

        public bool HasDeckDependency => HasDeckDependencyAnd || HasDeckDependencyOr;

        public string DeckDescriptionLoca => deckDescriptionLoca;

        public List<HexCellBiome> DeckBiomeSynergies => deckBiomeSynergies;

        public List<HexCellFeature> DeckFeaturesSynergies => deckFeaturesSynergies;

        /***
         * this deck's tooltip
         ***/
        public string TooltipLoca => DeckLoca.Trim() + Utilities.Helper.tooltipAppendix;

        /// <summary>
        /// Returns the first matching entry's scaled and truncated unlock level, e.g. level 5 with
        /// multiplier 1.5 gives 7. Returns -1 when the building is not listed. Unlike the methods
        /// below, it searches all DeckBuildings, not only this deck's main buildings.
        /// </summary>
        public int GetDeckUnlockLevelOfBuilding(BuildingType buildingType, float gameSpeedPointsMultiplier)
        {
            foreach (DeckBuilding db in DeckBuildings)
            {
                if (db.buildingType == buildingType)
                    return (int)(db.deckUnlockLevel * gameSpeedPointsMultiplier);
            }
            return -1;
        }

        /// <summary>
        /// Keeps only entries whose building's main deck is this deck and returns them in a new
        /// list, so callers may change it freely. When ordered is true the list is sorted ascending
        /// by the raw, unscaled deckUnlockLevel. The level-boundary methods below all walk this
        /// sorted list.
        /// </summary>
        public List<DeckBuilding> GetMainDeckWeightedBuildings(bool ordered = true)
        {
            List<DeckBuilding> deckBuildings = new List<DeckBuilding>();
            for (int i = 0; i < DeckBuildings.Count; i++)
            {
                if (Configurations._configs.buildings.GetBuildingByType(DeckBuildings[i].buildingType).MainBuildingInDeck == DeckType)
                {
                    deckBuildings.Add(DeckBuildings[i]);
                }
            }

            if (ordered)
                deckBuildings.Sort((x, y) =>
                {
                    return x.deckUnlockLevel.CompareTo(y.deckUnlockLevel);
                });
            return deckBuildings;
        }

        /*
         * This function returns the Deck's type constructing buildings where the players deck level is high enough
         */
        public List<DeckBuilding> GetUnlockedMainDeckWeightedBuildings(int deckLevel, float gameSpeedPointsMultiplier)
        {
            List<DeckBuilding> deckBuildings = new List<DeckBuilding>();
            for (int i = 0; i < DeckBuildings.Count; i++)
            {
                // Compares the scaled, truncated level. With multiplier 0.5 a building at level 3
                // counts as level 1 and is unlocked from deck level 1.
                if (Configurations._configs.buildings.GetBuildingByType(DeckBuildings[i].buildingType).MainBuildingInDeck == DeckType && (int)(DeckBuildings[i].deckUnlockLevel * gameSpeedPointsMultiplier) <= deckLevel)
                {
                    deckBuildings.Add(DeckBuildings[i]);
                }
            }
            return deckBuildings;
        }

        /// <summary>
        /// Uses the same filter as GetMainDeckWeightedBuildings but returns the Building configs
        /// themselves, in DeckBuildings order and unsorted.
        /// </summary>
        public List<Building> GetMainDeckBuildings()
        {
            List<Building> buildings = new List<Building>();
            for (int i = 0; i < DeckBuildings.Count; i++)
            {
                Building b = Configurations._configs.buildings.GetBuildingByType(DeckBuildings[i].buildingType);
                if (b.MainBuildingInDeck == DeckType)
                {
                    buildings.Add(b);
                }
            }
            return buildings;
        }

        /// <summary>
        /// Returns only the types; a building listed twice in DeckBuildings appears twice here.
        /// </summary>
        public List<BuildingType> GetMainDeckBuildingTypes()
        {
            List<BuildingType> buildings = new List<BuildingType>();
            for (int i = 0; i < DeckBuildings.Count; i++)
            {
                if (Configurations._configs.buildings.GetBuildingByType(DeckBuildings[i].buildingType).MainBuildingInDeck == DeckType)
                {
                    buildings.Add(DeckBuildings[i].buildingType);
                }
            }
            return buildings;
        }


        /// <summary>
        /// Returns the smallest scaled unlock level above zero. Levels of 0 are skipped, so scaled
        /// levels 0, 4 and 2 give 2. When no main building has a positive scaled level,
        /// int.MaxValue is returned rather than -1.
        /// </summary>
        public int GetFirstDeckUnlockLevel(float gameSpeedPointsMultiplier)
        {
            int firstPointOfDeck = int.MaxValue;
            foreach (DeckBuilding d in GetMainDeckWeightedBuildings(true))
            {
                if ((int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) > 0 && (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) < firstPointOfDeck)
                {
                    firstPointOfDeck = (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier);
                }
            }

            return firstPointOfDeck;
        }

        /*
         * Gets the next deck unlock level which is the next point value on which this deck can be displayed in the point bar or -1 if this deck gives no more information
         */
        public int GetNextDeckUnlockLevel(int currentLevel, float gameSpeedPointsMultiplier)
        {
            int nextPointOfDeck = int.MaxValue;
            foreach (DeckBuilding d in GetMainDeckWeightedBuildings(true))
            {
                if ((int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) >= currentLevel && (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) < nextPointOfDeck)
                {
                    nextPointOfDeck = (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier);
                }
            }

            // int.MaxValue means no level at or above currentLevel was found, and that case is
            // reported as -1.
            if (nextPointOfDeck != int.MaxValue)
                return nextPointOfDeck;

            return -1;
        }

        /*
         * Gets the previous deck unlock level which is the previous point value on which this deck was displayed in the point bar
         */
        public int GetPreviousDeckUnlockLevel(int currentLevel, float gameSpeedPointsMultiplier)
        {
            int nextPointOfDeck = 0;
            foreach (DeckBuilding d in GetMainDeckWeightedBuildings(true))
            {
                if ((int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) < currentLevel && (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier) > nextPointOfDeck)
                {
                    nextPointOfDeck = (int)(d.deckUnlockLevel * gameSpeedPointsMultiplier);
                }
            }

            return nextPointOfDeck;
        }

        /*
         * Gets the index of the start level of the current progress step
         */
        public int GetCurrentLevelIndex(int currentPoints, float gameSpeedPointsMultiplier)
        {
            List<DeckBuilding> deckBuildings = GetMainDeckWeightedBuildings(true);
            for (int i = 0; i < deckBuildings.Count; i++)
            {
                if ((int)(deckBuildings[i].deckUnlockLevel * gameSpeedPointsMultiplier) > currentPoints)
                {
                    // Clamps both i = 0 and i = 1 to index 0, so the result is never negative.
                    if (i - 1 <= 0)
                        return 0;
                    return i - 1;
                }
            }
            return Math.Max(deckBuildings.Count - 1, 0);
        }
    }

    /// <summary>
    /// One building slot of a deck: the deck level from which deck generation may pick it,
    /// pickAfterCards (at least 0, default 99) and a priority from 1 to 10. The constructor does
    /// not set priority, so it stays at 1.
    /// </summary>
    [Serializable]
    public class DeckBuilding
    {
        [SerializeField] public BuildingType buildingType;
        [SerializeField][FormerlySerializedAs("playerUnlockLevel")][Tooltip("The building can be selected by deck generation when the deck level is equal or higher")] public int deckUnlockLevel;
        [SerializeField][Min(0)][FormerlySerializedAs("forceAfterCards")] public int pickAfterCards = 99;
        [SerializeField][Range(1, 10)] public int priority = 1;

        public DeckBuilding(BuildingType buildingType, int deckUnlockLevel, int pickAfterCards)
        {
            this.buildingType = buildingType;
            this.deckUnlockLevel = deckUnlockLevel;
            this.pickAfterCards = pickAfterCards;
        }
    }

    /// <summary>
    /// A building the deck grants even when the current deck level is below that building's unlock
    /// level; count defaults to 1.
    /// </summary>
    [Serializable]
    public class GuaranteedBuilding
    {
        [SerializeField] public BuildingType buildingType;
        [SerializeField] public int count = 1;

        public GuaranteedBuilding(BuildingType buildingType, int count = 1)
        {
            this.buildingType = buildingType;
            this.count = count;
        }
    }
}
