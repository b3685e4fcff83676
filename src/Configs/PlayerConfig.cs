/*
 * Configures player progression: the level table, titles, banner customisation categories, and the
 * audio clips played while counting score and experience or choosing banner parts. Level queries
 * take a total experience value and scan playerLevels from last to first for the highest entry
 * whose TotalRequiredExperience is at or below it, so the list has to be ordered by rising totals.
 * Title and banner lookups by id fall back to the first entry when nothing matches, while the
 * title lookup by name returns null. Each audio getter returns its clip and hands back the volume
 * through an out parameter.
 */
using System;
using System.Collections.Generic;
using MyBox;
using TerraScape.Audio;
using TerraScape.Objectives;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Player", menuName = "TerraScape/Configs/Player", order = 2)]
    public class PlayerConfig : ScriptableObject
    {
        public enum PlayerBannerCategoryType { NONE, Pattern, Emblem, Shape, Border, Decorations }

        /// <summary>
        /// One row of the level table. TotalRequiredExperience is the cumulative threshold that the
        /// level lookups compare against; RequiredExperience is kept separately, and the getters in
        /// this class only pass it through.
        /// </summary>
        [Serializable]
        public class PlayerLevelConfig
        {
            [SerializeField][ReadOnly] private string name = string.Empty;
            [SerializeField][ReadOnly] private int level = 1;
            [SerializeField][ReadOnly] private int totalRequiredExperience = 1;
            [SerializeField] private int requiredExperience = 1;
            [SerializeField] private ObjectiveUnlockID unlockID;
            
            
            public string Name { get => name; set => name = value; }
            public int RequiredExperience { get => requiredExperience; set => requiredExperience = value; }
            public int TotalRequiredExperience { get => totalRequiredExperience; set => totalRequiredExperience = value; }
            public int Level { get => level; set => level = value; }
            /// <summary>
            /// Reads and writes through the referenced ObjectiveUnlockID rather than storing an id
            /// of its own.
            /// </summary>
            public string UnlockID { get => unlockID.ID; set => unlockID.ID = value; }
            public ObjectiveUnlockID ObjectiveUnlockIdReference => unlockID;
        }

        [Serializable]
        public class PlayerTitleConfig : IUniqueIdentifier
        {
            [SerializeField] private string name = string.Empty;
            [SerializeField,ReadOnly] private string id = string.Empty;
            [SerializeField] private string locaID = string.Empty;
            [SerializeField] private ObjectiveUnlockID unlockID;
            
            public string Name { get => name; set => name = value; }
            public string ID { get => id; set => id = value; }
            public ObjectiveUnlockID ObjectiveUnlockIdReference => unlockID;
            public string LocaID { get => locaID; set => locaID = value; }
            public string UnlockID { get => unlockID.ID; set => unlockID.ID = value; }


            /// <summary>
            /// Declaring the four-argument constructor removes C#'s implicit parameterless one, so
            /// it is restated here for code that creates an empty title.
            /// </summary>
            public PlayerTitleConfig() { }
            
            public PlayerTitleConfig(string name, string id, string locaID, ObjectiveUnlockID unlockID)
            {
                Name = name;
                this.id = id;
                LocaID = locaID;
                this.unlockID = unlockID;
            }
        }

        /// <summary>
        /// Groups the banner elements of one category type with that category's colour list and the
        /// index of its default element.
        /// </summary>
        [Serializable]
        public class PlayerBannerCategory
        {
            [SerializeField,ReadOnly] private string name = string.Empty;
            [SerializeField] private PlayerBannerCategoryType type;
            [SerializeField] private List<Color> colors = new List<Color>();
            [SerializeField] private List<PlayerBannerConfig> configs = new List<PlayerBannerConfig>();
            [SerializeField] private int defaultBannerArrayElementIndex = 0;

            public string Name { get => name; set => name = value; }
            public PlayerBannerCategoryType Type => type;
            public List<Color> Colors => colors;
            public List<PlayerBannerConfig> PlayerBannerConfigs => configs;
            public int DefaultBannerArrayElementIndex => defaultBannerArrayElementIndex;

            /// <summary>
            /// Falls back to the first element when no id matches, so a non-empty category never
            /// returns null; use PlayerBannerExists to tell a real match from the fallback. With an
            /// empty configs list, the fallback throws ArgumentOutOfRangeException.
            /// </summary>
            public PlayerBannerConfig GetPlayerBannerConfig(string id)
            {
                for (int i = 0; i < configs.Count; i++)
                {
                    if (configs[i].ID == id)
                    {
                        return configs[i];
                    }
                }

                return configs[0];
            }

            /// <summary>
            /// Uses the same fallback to the first element as GetPlayerBannerConfig, here matching
            /// on Name.
            /// </summary>
            public PlayerBannerConfig GetPlayerBannerConfigByName(string name)
            {
                for (int i = 0; i < configs.Count; i++)
                {
                    if (configs[i].Name == name)
                    {
                        return configs[i];
                    }
                }

                return configs[0];
            }
            
            public bool PlayerBannerExists(string id)
            {
                for (int i = 0; i < configs.Count; i++)
                {
                    if (configs[i].ID == id)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// One selectable element of a banner category, matched by ID or Name in the lookups above.
        /// </summary>
        [Serializable]
        public class PlayerBannerConfig : IUniqueIdentifier
        {
            [SerializeField,ReadOnly] private string entryName = string.Empty;
            [SerializeField] private string name = string.Empty;
            [SerializeField,ReadOnly] private string id = string.Empty;
            [SerializeField] private string locaID = string.Empty;
            [SerializeField] private Sprite image;
            [SerializeField] private Texture2D texture;
            [SerializeField] private ObjectiveUnlockID unlockID;
            [SerializeField,ReadOnly] private bool isValidConfiguration;
            [SerializeField] private bool isHidden;

            public string Name { get => name; set => name = value; }
            public string EntryName { get => entryName; set => entryName = value; }
            public string ID { get => id; set => id = value; }
            public string LocaID { get => locaID; set => locaID = value; }
            public Sprite Image { get => image; set => image = value; }
            public Texture2D Texture { get => texture; set => texture = value; }
            public string UnlockID { get => unlockID.ID; set => unlockID.ID = value; }
            public ObjectiveUnlockID ObjectiveUnlockIDReference => unlockID;
            public bool IsValidConfiguration { get => isValidConfiguration; set => isValidConfiguration = value; }
            public bool IsHidden { get => isHidden; set => isHidden = value; }
        }
        
        [Header("Experience")]
        [SerializeField] private string experienceLocaID = "ui_experience";

        [Header("Levels")]
        [SerializeField] private List<PlayerLevelConfig> playerLevels = new List<PlayerLevelConfig>();
        
        [Header("Titles")]
        [SerializeField] private List<PlayerTitleConfig> playerTitles = new List<PlayerTitleConfig>();
        
        [Header("Banner")]
        [SerializeField] private List<PlayerBannerCategory> playerBannerCategories = new List<PlayerBannerCategory>();
        
        [Header("Audio")]
        [SerializeField] private AudioClip scoreCountClip;
        [SerializeField] private float scoreCountVolume = 1;
        [SerializeField] private AudioClip playerLevelUpClip;
        [SerializeField] private float playerLevelUpVolume = 1;
        [SerializeField] private AudioClip playerProgressExpCountClip;
        [SerializeField] private float playerProgressExpCountVolume = 1;
        [SerializeField] private AudioClip playerRewardEarnedClip;
        [SerializeField] private float playerRewardEarnedVolume = 1;
        [SerializeField] private AudioClip[] selectBannerElementClips;
        [SerializeField] private float selectBannerVolume = 1;
        [SerializeField] private AudioClip expCountEndedClip;
        [SerializeField] private float expCountEndedVolume = 1;

        public string GetExperienceLocaID()
        {
            return experienceLocaID;   
        }

        #region Levels

        /// <summary>
        /// Equals the number of table entries, which is consistent with GetRequiredExpierence
        /// treating level N as index N - 1.
        /// </summary>
        public int GetMaxLevel()
        {
            return playerLevels.Count;
        }

        /// <summary>
        /// Returns 0 when experience is below the first entry's threshold, because
        /// GetPlayerLevelData then yields null. Example: with thresholds [0, 100, 250] for levels 1
        /// to 3, experience 120 gives level 2.
        /// </summary>
        public int GetCurrentLevel(int experience)
        {
            PlayerLevelConfig playerLevelConfig = GetPlayerLevelData(experience);
            
            if (playerLevelConfig == null)
            {
                return 0;
            }
            
            return playerLevelConfig.Level;
        }
        
        /// <summary>
        /// This getter and GetCurrentLevelTotalRequiredExperience use the same lookup, and both
        /// also return 0 below the first threshold.
        /// </summary>
        public int GetCurrentLevelRequiredExperience(int experience)
        {
            PlayerLevelConfig playerLevelConfig = GetPlayerLevelData(experience);
            
            if (playerLevelConfig == null)
            {
                return 0;
            }
            
            return playerLevelConfig.RequiredExperience;
        }
        
        public int GetCurrentLevelTotalRequiredExperience(int experience)
        {
            PlayerLevelConfig playerLevelConfig = GetPlayerLevelData(experience);
            if (playerLevelConfig == null)
            {
                return 0;
            }
            
            return playerLevelConfig.TotalRequiredExperience;
        }
        
        /// <summary>
        /// Unlike the current-level getters, these have no null fallback. The helpers they call
        /// index playerLevels[0], so an empty table throws.
        /// </summary>
        public int GetPreviousLevelRequiredExperience(int experience)
        {
            return GetPreviousPlayerLevelConfig(experience).RequiredExperience;
        }
        
        public int GetPreviousLevelTotalRequiredExperience(int experience)
        {
            return GetPreviousPlayerLevelConfig(experience).TotalRequiredExperience;
        }
        
        public int GetNextLevelRequiredExperience(int experience)
        {
            return GetNextPlayerLevelConfig(experience).RequiredExperience;
        }
        
        public int GetNextLevelTotalRequiredExperience(int experience)
        {
            return GetNextPlayerLevelConfig(experience).TotalRequiredExperience;
        }

        /// <summary>
        /// Returns the entry after the one reached, the last entry again once the top level is
        /// reached, and the first entry when experience is below every threshold. With thresholds
        /// [0, 100, 250], experience 120 gives the level 3 entry, 300 gives level 3 again, and -5
        /// gives level 1.
        /// </summary>
        public PlayerLevelConfig GetNextPlayerLevelConfig(int experience)
        {
            for (int i = playerLevels.Count - 1; i >= 0; i--)
            {
                if (playerLevels[i].TotalRequiredExperience <= experience)
                {
                    if (i == playerLevels.Count - 1)
                    {
                        return playerLevels[i];    
                    }
                    
                    return playerLevels[i + 1];
                }
            }
            
            return playerLevels[0];
        }

        /// <summary>
        /// Mirrors GetNextPlayerLevelConfig. It returns false only once the last threshold is
        /// reached, and true below the first threshold because a level still lies ahead.
        /// </summary>
        public bool HasNextLevel(int experience)
        {
            for (int i = playerLevels.Count - 1; i >= 0; i--)
            {
                if (playerLevels[i].TotalRequiredExperience <= experience)
                {
                    if (i == playerLevels.Count - 1)
                    {
                        return false;
                    }
                    
                    return true;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Returns the entry before the one reached. When the reached entry is the first one, the
        /// inner check fails and the loop ends, so the first entry is returned as its own previous
        /// level; the same happens below every threshold. With thresholds [0, 100, 250], experience
        /// 120 gives level 1 and 300 gives level 2.
        /// </summary>
        public PlayerLevelConfig GetPreviousPlayerLevelConfig(int experience)
        {
            for (int i = playerLevels.Count - 1; i >= 0; i--)
            {
                if (playerLevels[i].TotalRequiredExperience <= experience)
                {
                    if (i > 0)
                    {
                        return playerLevels[i - 1];    
                    }
                }
            }
            
            return playerLevels[0];
        }
        
        /// <summary>
        /// Reads the last table entry; an empty table throws ArgumentOutOfRangeException.
        /// </summary>
        public int GetMaxLevelRequiredExperience()
        {
            return playerLevels[playerLevels.Count - 1].RequiredExperience;
        }
        
        public int GetMaxLevelTotalRequiredExperience()
        {
            return playerLevels[playerLevels.Count - 1].TotalRequiredExperience;
        }
        
        /// <summary>
        /// Returns the highest entry whose cumulative threshold is at or below experience, or null
        /// when experience lies below the first threshold. The other level queries build on this
        /// scan.
        /// </summary>
        public PlayerLevelConfig GetPlayerLevelData(int experience)
        {
            for (int i = playerLevels.Count - 1; i >= 0; i--)
            {
                if (playerLevels[i].TotalRequiredExperience <= experience)
                {
                    return playerLevels[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Matches the stored Level field rather than the list position, and returns null for a
        /// level that is not in the table.
        /// </summary>
        public PlayerLevelConfig GetPlayerLevelDataByLevel(int level)
        {
            for (int i = 0; i < playerLevels.Count; i++)
            {
                if (playerLevels[i].Level == level)
                {
                    return playerLevels[i];
                }
            }

            return null;
        }

        public List<PlayerLevelConfig> GetAllPlayerLevels()
        {
            return playerLevels;
        }

        /// <summary>
        /// Treats level N as list index N - 1 and returns that entry's cumulative threshold, or 0
        /// when the level is outside 1 to Count. Example: with thresholds [0, 100, 250], level 3
        /// gives 250 and level 4 gives 0.
        /// </summary>
        public int GetRequiredExpierence(int level)
        {
            if (level - 1 >= 0 && level - 1 < playerLevels.Count)
            {
                return playerLevels[level - 1].TotalRequiredExperience;
            }
            
            return 0;
        }

        #endregion

        #region Titles

        /// <summary>
        /// The first title is the default; an empty title list makes this throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PlayerTitleConfig GetDefaultTitle()
        {
            return playerTitles[0];
        }

        /// <summary>
        /// Unknown ids fall back to the default title instead of null, whereas
        /// GetPlayerTitleConfigByName returns null for an unknown name.
        /// </summary>
        public PlayerTitleConfig GetPlayerTitle(string id)
        {
            for (int i = 0; i < playerTitles.Count; i++)
            {
                if (playerTitles[i].ID == id)
                {
                    return playerTitles[i];
                }
            }

            return GetDefaultTitle();
        }

        public List<PlayerTitleConfig> GetAllPlayerTitles()
        {
            return playerTitles;
        }
        
        public PlayerTitleConfig GetPlayerTitleConfigByName(string name)
        {
            for (int i = 0; i < playerTitles.Count; i++)
            {
                if (playerTitles[i].Name == name)
                {
                    return playerTitles[i];
                }
            }

            return null;
        }

        #endregion

        #region Banner

        /// <summary>
        /// The null-conditional call yields null when no category has the type. When the category
        /// exists, an unknown id falls back to its first element.
        /// </summary>
        public PlayerBannerConfig GetPlayerBannerElement(string id, PlayerBannerCategoryType type)
        {
            return GetPlayerBannerCategoryByType(type)?.GetPlayerBannerConfig(id);
        }
        
        public PlayerBannerConfig GetPlayerBannerElementByName(string name, PlayerBannerCategoryType type)
        {
            return GetPlayerBannerCategoryByType(type)?.GetPlayerBannerConfigByName(name);
        }
        
        public List<PlayerBannerCategory> GetPlayerBannerCategories()
        {
            return this.playerBannerCategories;
        }
        
        /// <summary>
        /// There is no null-conditional here, so the category type must exist or a
        /// NullReferenceException follows.
        /// </summary>
        public List<PlayerBannerConfig> GetAllPlayerBannerConfigsByType(PlayerBannerCategoryType type)
        {
            return GetPlayerBannerCategoryByType(type).PlayerBannerConfigs;
        }
        
        /// <summary>
        /// Returns the first category with the type, or null.
        /// </summary>
        public PlayerBannerCategory GetPlayerBannerCategoryByType(PlayerBannerCategoryType type)
        {
            for (int i = 0; i < playerBannerCategories.Count; i++)
            {
                if (playerBannerCategories[i].Type == type)
                {
                    return playerBannerCategories[i];
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Each audio getter returns its clip and sets volume to the configured value, which
        /// defaults to 1.
        /// </summary>
        public AudioClip GetScoreCountClip(out float volume)
        {
            volume = scoreCountVolume;
            return scoreCountClip;
        }        
        
        public AudioClip GetPlayerLevelUpClip(out float volume)
        {
            volume = playerLevelUpVolume;
            return playerLevelUpClip;
        }        
        
        public AudioClip GetPlayerProgressExpCountClip(out float volume)
        {
            volume = playerProgressExpCountVolume;
            return playerProgressExpCountClip;
        }        
        
        public AudioClip GetPlayerRewardEarnedClip(out float volume)
        {
            volume = playerRewardEarnedVolume;
            return playerRewardEarnedClip;
        }        
        
        /// <summary>
        /// Picks one of selectBannerElementClips by an index from Helper.RandomRange with bounds 0
        /// and the array length. The same volume applies whichever clip is picked.
        /// </summary>
        public AudioClip GetSelectBannerElementClip(out float volume)
        {
            volume = selectBannerVolume;
            return selectBannerElementClips[Helper.RandomRange(0, selectBannerElementClips.Length)];
        }        
        
        public AudioClip GetExpCountEndedClip(out float volume)
        {
            volume = expCountEndedVolume;
            return expCountEndedClip;
        }
    }
}
