/*
 * Lists deck types and a progression record that holds points and budget per deck plus two lists
 * of thresholds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum DeckType
    {
        /// <summary>
        /// The _OLD members keep their numbers next to the 20 to 32 block, so the stored ints 2, 5,
        /// 8 and 11 still map to a named member.
        /// </summary>
        NONE = 0,
        Castle = 1,
        Village = 4,
        Forestry_OLD = 5,
        Food_OLD = 2,
        Fishery_OLD = 8,
        City = 7,
        MiningStone = 3,
        MiningIron = 9,
        Infrastructure = 6,
        Alcohol = 10,
        Science_OLD = 11,
        Food = 20,
        Forestry = 21,
        Housing = 22,
        Fishery = 23,
        Processing = 24,
        Apparel = 25,
        Society = 26,
        Mining = 27,
        Workmanship = 28,
        Leisure = 29,
        Knowlegde = 30,
        Trade = 31,
        Wetlands = 32,
    }

    [Serializable]
    public struct DeckProgression
    {
        [SerializeField] public int pointsPerDeck;
        [SerializeField] public int budgetPerDeck;
        /// <summary>
        /// The strings passed to ArrayElementTitle match Threshhold's field names exactly, spelling
        /// included, so renaming those fields means updating these strings too.
        /// </summary>
        [SerializeField, ArrayElementTitle("threshhold", "additionalPoints")] public List<Threshhold> deckThreshholds;
        [SerializeField, ArrayElementTitle("threshhold", "additionalPoints")] public List<Threshhold> budgetThreshholds;
    }
}
