/*
 * Loads a three-level PlayerConfig with cumulative totals of 10, 100 and 250. It checks how an
 * experience amount maps to a level, to the next and previous level configs, and to per-level and
 * cumulative requirements. It also covers titles and banners that fall back to a default, audio
 * clips returned with their volumes, XP rewards per game stat, and tiers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Player progression, rewards and tiers.
    public class PlayerTests
    {
        private readonly AudioClip levelUp = new AudioClip();
        private readonly AudioClip select = new AudioClip();

        /// <summary>
        /// Each requiredExperience is the gap between totals, for example 100 − 10 = 90 and 250 −
        /// 100 = 150.
        /// </summary>
        private PlayerConfig Load()
        {
            return Host.Load<PlayerConfig>($$"""
            {
              "playerLevels": [
                { "level": 1, "totalRequiredExperience": 10, "requiredExperience": 10 },
                { "level": 2, "totalRequiredExperience": 100, "requiredExperience": 90, "unlockID": { "id": "u-2" } },
                { "level": 3, "totalRequiredExperience": 250, "requiredExperience": 150 }
              ],
              "playerTitles": [ { "name": "Settler", "id": "t1" }, { "name": "Lord", "id": "t2", "locaID": "title_lord" } ],
              "playerBannerCategories": [
                { "type": 2, "configs": [ { "name": "Lion", "id": "b1" }, { "name": "Eagle", "id": "b2" } ] }
              ],
              "playerLevelUpClip": {{Host.Ref(levelUp)}}, "playerLevelUpVolume": 0.7,
              "selectBannerElementClips": [ {{Host.Ref(select)}} ], "selectBannerVolume": 0.3
            }
            """);
        }

        /// <summary>
        /// The level is the highest one whose total is at or below the experience. At 5, below 10,
        /// the level is 0 with zeros. At 99 it is level 1. Exactly 100 already gives level 2, so
        /// the threshold is inclusive. At 1000 it stays at 3.
        /// </summary>
        [Theory]
        [InlineData(5, 0, 0, 0)]
        [InlineData(99, 1, 10, 10)]
        [InlineData(100, 2, 90, 100)]
        [InlineData(1000, 3, 150, 250)]
        public void LevelFromExperience(int experience, int level, int required, int totalRequired)
        {
            PlayerConfig player = Load();

            Assert.Equal(level, player.GetCurrentLevel(experience));
            Assert.Equal(required, player.GetCurrentLevelRequiredExperience(experience));
            Assert.Equal(totalRequired, player.GetCurrentLevelTotalRequiredExperience(experience));
        }

        /// <summary>
        /// Next is capped at the last level, so at 250 it is still 3 and HasNextLevel is false.
        /// Previous has a floor of level 1, so experience 5 (level 0) and 10 (level 1) both give 1.
        /// </summary>
        [Theory]
        [InlineData(5, 1, 1, true)]
        [InlineData(10, 2, 1, true)]
        [InlineData(100, 3, 1, true)]
        [InlineData(250, 3, 2, false)]
        public void NextAndPreviousLevelsStopAtBothEnds(int experience, int next, int previous, bool hasNext)
        {
            PlayerConfig player = Load();

            Assert.Equal(next, player.GetNextPlayerLevelConfig(experience).Level);
            Assert.Equal(previous, player.GetPreviousPlayerLevelConfig(experience).Level);
            Assert.Equal(hasNext, player.HasNextLevel(experience));
        }

        /// <summary>
        /// At 100, meaning level 2, the next level needs 150 and a total of 250. At 250 the
        /// previous level needed 90 and a total of 100. GetRequiredExpierence returns the
        /// cumulative total for a level, and returns 0 for level 0 and for level 4, past the
        /// maximum. An unknown level number gives null.
        /// </summary>
        [Fact]
        public void RequiredExperienceOfNextPreviousMaxAndLevelNumber()
        {
            PlayerConfig player = Load();

            Assert.Equal(150, player.GetNextLevelRequiredExperience(100));
            Assert.Equal(250, player.GetNextLevelTotalRequiredExperience(100));
            Assert.Equal(90, player.GetPreviousLevelRequiredExperience(250));
            Assert.Equal(100, player.GetPreviousLevelTotalRequiredExperience(250));
            Assert.Equal(3, player.GetMaxLevel());
            Assert.Equal(150, player.GetMaxLevelRequiredExperience());
            Assert.Equal(250, player.GetMaxLevelTotalRequiredExperience());
            Assert.Equal("u-2", player.GetPlayerLevelDataByLevel(2).UnlockID);
            Assert.Null(player.GetPlayerLevelDataByLevel(9));
            Assert.Equal(100, player.GetRequiredExpierence(2));
            Assert.Equal(0, player.GetRequiredExpierence(0));
            Assert.Equal(0, player.GetRequiredExpierence(4));
        }

        /// <summary>
        /// An unknown ID falls back to the first title, Settler. Lookup by name has no fallback and
        /// gives null.
        /// </summary>
        [Fact]
        public void TitlesFallBackToTheDefault()
        {
            PlayerConfig player = Load();

            Assert.Equal("Settler", player.GetDefaultTitle().Name);
            Assert.Equal("title_lord", player.GetPlayerTitle("t2").LocaID);
            Assert.Equal("Settler", player.GetPlayerTitle("unknown").Name);
            Assert.Equal("t2", player.GetPlayerTitleConfigByName("Lord").ID);
            Assert.Null(player.GetPlayerTitleConfigByName("King"));
        }

        /// <summary>
        /// An unknown ID or name falls back to the first banner in the category, Lion. A category
        /// missing from the config gives null.
        /// </summary>
        [Fact]
        public void BannersFallBackToTheFirstOfTheirCategory()
        {
            PlayerConfig player = Load();
            PlayerConfig.PlayerBannerCategoryType emblem = PlayerConfig.PlayerBannerCategoryType.Emblem;

            Assert.Equal(2, player.GetAllPlayerBannerConfigsByType(emblem).Count);
            Assert.Null(player.GetPlayerBannerCategoryByType(PlayerConfig.PlayerBannerCategoryType.Shape));
            Assert.Equal("Eagle", player.GetPlayerBannerElement("b2", emblem).Name);
            Assert.Equal("Lion", player.GetPlayerBannerElement("unknown", emblem).Name);
            Assert.Null(player.GetPlayerBannerElement("b2", PlayerConfig.PlayerBannerCategoryType.Shape));
            Assert.Equal("b2", player.GetPlayerBannerElementByName("Eagle", emblem).ID);
            Assert.Equal("b1", player.GetPlayerBannerElementByName("Owl", emblem).ID);
            Assert.True(player.GetPlayerBannerCategoryByType(emblem).PlayerBannerExists("b2"));
            Assert.False(player.GetPlayerBannerCategoryByType(emblem).PlayerBannerExists("b3"));
        }

        /// <summary>
        /// Each clip comes with its configured volume. The score clip is not in the JSON, so it
        /// returns null with a volume of 1.
        /// </summary>
        [Fact]
        public void ClipsComeWithTheirVolumes()
        {
            PlayerConfig player = Load();

            Assert.Same(levelUp, player.GetPlayerLevelUpClip(out float levelUpVolume));
            Assert.Equal(0.7f, levelUpVolume);
            Assert.Same(select, player.GetSelectBannerElementClip(out float selectVolume));
            Assert.Equal(0.3f, selectVolume);
            Assert.Null(player.GetScoreCountClip(out float scoreVolume));
            Assert.Equal(1f, scoreVolume);
        }

        /// <summary>
        /// GameDuration has no entry, so the XP is 0 and the reward lookup still returns an object,
        /// with xp 0. The leaderboard LocaID is not stored in the JSON and is built from the stat
        /// type.
        /// </summary>
        [Fact]
        public void RewardsByStatAndLeaderboardLoca()
        {
            RewardXPs rewards = Host.Load<RewardXPs>("""
            {
              "rewardXPs": [ { "gameStatType": 1, "xp": 50, "locaId": "stat_keep" }, { "gameStatType": 7, "xp": 20 } ],
              "leaderboardStats": [ { "name": "Buildings", "gameStatType": 2 } ]
            }
            """);

            Assert.Equal(50, rewards.GetRewardXPByType(GameStatType.KeepLevel));
            Assert.Equal(0, rewards.GetRewardXPByType(GameStatType.GameDuration));
            Assert.Equal("stat_keep", rewards.GetRewardByType(GameStatType.KeepLevel).locaId);
            Assert.Equal(0, rewards.GetRewardByType(GameStatType.GameDuration).xp);
            Assert.Equal(2, rewards.GetAllRewards().Length);
            Assert.Equal("gamestattype_buildingcount", rewards.GetLeaderboardStats().Single().LocaID());
        }

        /// <summary>
        /// Validate replaces tierName with the tier type's name, so "old" becomes "Tier2". A tier
        /// missing from the config gives null.
        /// </summary>
        [Fact]
        public void TiersByTypeTheirClipAndNames()
        {
            AudioClip reached = new AudioClip();
            Tiers tiers = Host.Load<Tiers>($$"""
            {
              "tierInfos": [ { "tierType": 1, "reward": 100 }, { "tierType": 2, "tierName": "old", "reward": 200 } ],
              "tierReachedClip": {{Host.Ref(reached)}}, "tierReachedVolume": 0.5
            }
            """);
            Host.Validate(tiers);

            Assert.Equal(200, tiers.GetTierByType(TierType.Tier2).Reward);
            Assert.Null(tiers.GetTierByType(TierType.Tier3));
            Assert.Equal("Tier2", tiers.GetTierByType(TierType.Tier2).TierName);
            Assert.Same(reached, tiers.GetTierReachedClip(out float volume));
            Assert.Equal(0.5f, volume);
        }
    }
}
