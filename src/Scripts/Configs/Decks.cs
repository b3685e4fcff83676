/*
 * Holds all decks together with the deck-selection settings and the start deck, and offers lookups
 * by type or name. Every lookup scans the serialized list in order and returns the first match, so
 * a later deck with a duplicate type or name is never found. DeckLevel pairs a deck type with a
 * level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MyBox;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Decks", menuName = "TerraScape/Decks/Decks", order = 1)]
    public class Decks : ScriptableObject
    {
        [Header("Deck")]
        [SerializeField]
        Sprite defaultImage;

        [SerializeField] [Tooltip("the number of points that will be added to the minimum reachable points each level")] bool determineDeckSelectionCountByKeepUpgrade;
        /// <summary>
        /// Shown in the inspector only while determineDeckSelectionCountByKeepUpgrade is off,
        /// because the MyBox ConditionalField attribute is used with its inverse flag.
        /// </summary>
        [SerializeField] [ConditionalField(nameof(determineDeckSelectionCountByKeepUpgrade), true)] [Tooltip("the max number of decks from which the player can select a next one (if there are less decks available on the current level, the player will only be able to chose from these smaller number of decks)")] int deckSelectionCount = 3;

        [SerializeField] List<Deck> decks = new List<Deck>();
        [SerializeField] DeckType startDeck;

        //------------------------------------------------------

        public Sprite DefaultImage => defaultImage;

        public bool DetermineDeckSelectionCountByKeepUpgrade => determineDeckSelectionCountByKeepUpgrade;

        public int DeckSelectionCount => deckSelectionCount;

        public DeckType StartDeck => startDeck;

        //--------------------------------------------------------

        public List<Deck> GetAllDecks()
        {
            return new List<Deck>(decks);
        }

        public List<Deck> GetAllDecksExceptKeep()
        {
            List<Deck> decks = new List<Deck>();
            for (int i = 0; i < this.decks.Count; i++)
            {
                // Castle is the type treated as the keep. Every other deck is copied into a new
                // list, keeping the original order.
                if (this.decks[i].DeckType != DeckType.Castle) // exclude DECK_TYPE keep
                {
                    decks.Add(this.decks[i]);
                }
            }
            return decks;
        }

        public Deck GetDeckByType(DeckType type)
        {
            for (int i = 0; i < decks.Count; i++)
            {
                if (decks[i].DeckType == type)
                {
                    return decks[i];
                }
            }
            // Returns null when no deck has this type, so callers must check the result.
            return null;
        }

        public Deck GetDeckByName(string name, bool caseSensitive = true)
        {
            // The case-insensitive path lowercases both sides with the current culture's rules.
            // Both paths return null when no name matches.
            if (caseSensitive == true)
                return decks.FirstOrDefault<Deck>(x => x.DeckName.Equals(name));
            else
                return decks.FirstOrDefault<Deck>(x => x.DeckName.ToLower().Equals(name.ToLower()));
        }
    }

    [Serializable]
    public class DeckLevel
    {
        public DeckType deckType;
        public int level;

        public DeckLevel()
        {

        }

        public DeckLevel(DeckType deckType, int level)
        {
            this.deckType = deckType;
            this.level = level;
        }
    }
}
