/*
 * A ScriptableObject asset, created from the editor menu, that holds XP rewards keyed by game stat
 * type and a list of leaderboard stats. Each lookup scans the reward array from the start and
 * returns the first match, so a later entry with the same stat type is never reached.
 */
using System;
using TerraScape.Audio;
using UnityEngine;
using MyBox;
using TerraScape.Utilities;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "RewardXPs", menuName = "TerraScape/Rewards/RewardXPs", order = 1)]
    public class RewardXPs : ScriptableObject
    {
        [SerializeField] RewardXP[] rewardXPs;
        [SerializeField] LeaderboardStat[] leaderboardStats;

        /// <summary>
        /// Returns the serialized array itself, so a caller that changes its elements changes the
        /// asset's data in memory.
        /// </summary>
        public RewardXP[] GetAllRewards()
        {
            return rewardXPs;
        }

        public int GetRewardXPByType(GameStatType gameStatType)
        {
            for (int i = 0; i < rewardXPs.Length; i++)
            {
                if (rewardXPs[i].gameStatType == gameStatType)
                {
                    return rewardXPs[i].xp;
                }
            }
            // A missing stat type returns 0, the same result as an entry configured with 0 XP.
            return 0;
        }

        public RewardXP GetRewardByType(GameStatType gameStatType)
        {
            for (int i = 0; i < rewardXPs.Length; i++)
            {
                if (rewardXPs[i].gameStatType == gameStatType)
                {
                    return rewardXPs[i];
                }
            }
            // No match gives a default RewardXP: gameStatType GameDuration (value 0), xp 0 and a
            // null locaId.
            return new RewardXP();
        }

        public LeaderboardStat[] GetLeaderboardStats()
        {
            return leaderboardStats;
        }
    }

    [Serializable]
    public struct LeaderboardStat
    {
        [ReadOnly]
        public string name;
        public GameStatType gameStatType;

        public string LocaID()
        {
            return Helper.ToLocaId(gameStatType);
        }
    }
}
