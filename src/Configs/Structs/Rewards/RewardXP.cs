/*
 * Pairs a game stat type with an XP amount and a locaId string.
 */
using UnityEngine;

namespace TerraScape.Configs
{ 
    [System.Serializable]
    public struct RewardXP
    {
        public GameStatType gameStatType;
        public int xp;
        public string locaId;
    }
}
