/*
 * Defines building variant levels, the states a deck's unlock can be in, and per-deck unlock data
 * that can tie unlocking to the keep's level.
 */
using System;
using MyBox;
using UnityEngine;

namespace TerraScape.Configs
{
    public enum BuildingVariant
    {
        Default = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
        Level9 = 9,
    }

    public enum DeckUnlockState
    {
        /// <summary>
        /// No member has an explicit value, so declaration order fixes the numbers, from Unlockable
        /// at 0 to Selected at 4.
        /// </summary>
        Unlockable,
        Unlocked,
        Locked,
        Unavailable,
        Selected
    }

    [Serializable]
    public struct DeckUnlockData
    {
        public DeckType deckType;
        public bool unlockByKeep;
        /// <summary>
        /// ConditionalField shows both level fields in the inspector only when unlockByKeep is set.
        /// </summary>
        [SerializeField, ConditionalField("unlockByKeep"), Tooltip("The deck is unlocked when the player's keep reaches this level")] public int keepUnlockLevel;
        [SerializeField, ConditionalField("unlockByKeep"), Tooltip("The deck is locked again when the player's keep reaches this level")] public int keepLockedAgainLevel;
    }
}
