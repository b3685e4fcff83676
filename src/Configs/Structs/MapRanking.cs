/*
 * Defines Bronze, Silver and Gold rankings above NONE and pairs a ranking with its points and
 * reward values.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MapRanking
    {
        NONE = 0,
        Bronze = 1,
        Silver = 2,
        Gold = 3
    }

    [Serializable]
    public struct MapRankingPoints
    {
        public MapRanking mapRanking;
        public int points;
        public int reward;
    }
}
