/*
 * Stores the objective database: the game event settings, an icon setting per icon type, the
 * completion audio clips with their volume, and a list of global stats. Settings live in a
 * serialized list and are also indexed by id in a dictionary that GetSettingByID builds on first
 * use. AddSetting, RemoveSetting and CleanUp set that dictionary back to null, so the next id
 * lookup rebuilds it from the list. The other lookups scan their lists in order and return the
 * first match or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Objectives", menuName = "TerraScape/GameEvents/ObjectiveDB", order = 2)]
    public class Objectives : ScriptableObject
    {
        [Serializable] public class ObjectiveIconSetting
        {
            public ObjectiveIconType iconType;
            public Sprite icon;
            public string name = string.Empty;
            public Color iconColor = Color.white;
        }

        [Serializable]
        public class GlobalStat
        {
            [SerializeField] private string name = String.Empty;
            [SerializeField] private string statID = string.Empty;
            [SerializeField] private GlobalStatType globalStatType;
            
            public string Name { get => name; set => name = value; }
            public GlobalStatType Type => globalStatType;
            public string StatID => statID;

            public GlobalStat(string name, string statID, GlobalStatType globalStatType)
            {
                this.globalStatType = globalStatType;
                this.statID = statID;
                Name = name;
            }
        }
        
        public enum ObjectiveIconType
        {
            None,
            ExclamationMark,
            CheckMarkOnCompletion,
            BronzeRanking,
            SilverRanking,
            GoldRanking,
            Tier,
            Custom = 99
        }
        
        [SerializeField] private float completedVolume = 1;
        [SerializeField] private AudioClip completedAudioClip;
        [SerializeField] private AudioClip unlockMapGoalAudioClip;
        [SerializeField] private AudioClip mapGoalAudioClip;
        [SerializeField] private List<ObjectiveIconSetting> objectiveIconSettings = new List<ObjectiveIconSetting>();
        [SerializeField] private List<GameEventSetting> objectiveSettings = new List<GameEventSetting>();
        [SerializeField] private List<GlobalStat> globalStats = new List<GlobalStat>();

        /// <summary>
        /// Id index over objectiveSettings. It is not serialized, so it starts out null after the
        /// asset loads and InitializeObjectivesTable rebuilds it on demand.
        /// </summary>
        private Dictionary<string, GameEventSetting> objectivesTable;
        
        /// <summary>
        /// Returns the sprite of the first setting with the given icon type, or null when none
        /// matches. GetObjectiveIconSetting below returns the whole setting instead.
        /// </summary>
        public Sprite GetObjectiveIcon(ObjectiveIconType objectiveIconType)
        {
            for (int i = 0; i < objectiveIconSettings.Count; i++)
            {
                if (objectiveIconSettings[i].iconType == objectiveIconType)
                {
                    return objectiveIconSettings[i].icon;
                }
            }

            return null;
        }
        
        public ObjectiveIconSetting GetObjectiveIconSetting(ObjectiveIconType objectiveIconType)
        {
            for (int i = 0; i < objectiveIconSettings.Count; i++)
            {
                if (objectiveIconSettings[i].iconType == objectiveIconType)
                {
                    return objectiveIconSettings[i];
                }
            }

            return null;
        }
        
        /// <summary>
        /// Clearing objectivesTable here keeps GetSettingByID from serving a stale index that lacks
        /// the new setting.
        /// </summary>
        public void AddSetting(GameEventSetting setting)
        {
            objectiveSettings.Add(setting);
            objectivesTable = null;
        }
        
        public void RemoveSetting(GameEventSetting setting)
        {
            objectiveSettings.Remove(setting);
            objectivesTable = null;
        }
        
        /// <summary>
        /// Goes through the cached dictionary, so repeated lookups avoid a list scan. A null id
        /// makes TryGetValue throw ArgumentNullException.
        /// </summary>
        public GameEventSetting GetSettingByID(string id)
        {
            InitializeObjectivesTable();
            if (objectivesTable.TryGetValue(id, out var setting))
            {
                return setting;
            }

            return null;
        }
        
        /// <summary>
        /// Scans the list directly and ignores the cached table, so it also sees settings added
        /// straight to the list returned by GetAllSettings.
        /// </summary>
        public GameEventSetting GetSettingFromListByID(string id)
        {
            for (int i = 0; i < objectiveSettings.Count; i++)
            {
                if (objectiveSettings[i].GetID == id)
                {
                    return objectiveSettings[i];
                }
            }

            return null;
        }

        public GameEventSetting GetSettingByName(string name)
        {
            for (int i = 0; i < objectiveSettings.Count; i++)
            {
                if (objectiveSettings[i].GetName == name)
                {
                    return objectiveSettings[i];
                }
            }

            return null;
        }
        
        /// <summary>
        /// Returns the live list, not a copy. Adding or removing through it does not reset
        /// objectivesTable the way AddSetting and RemoveSetting do.
        /// </summary>
        public List<GameEventSetting> GetAllSettings()
        {
            return this.objectiveSettings;
        }

        /// <summary>
        /// Removes every setting whose prefab is null and reports whether anything was removed.
        /// Walking from the end means RemoveAt shifts only entries already visited, so no entry is
        /// skipped.
        /// </summary>
        public bool CleanUp()
        {
            bool hasChanges = false;
            for (int i = objectiveSettings.Count - 1; i >= 0; i--)
            {
                if (objectiveSettings[i].GetPrefab == null)
                {
                    hasChanges = true;
                    objectiveSettings.RemoveAt(i);
                    objectivesTable = null;
                }
            }

            return hasChanges;
        }
        
        /// <summary>
        /// Dictionary.Add throws ArgumentException on a repeated key, so every setting id in the
        /// list must be unique and non-null for the table to build.
        /// </summary>
        private void InitializeObjectivesTable()
        {
            if (objectivesTable == null)
            {
                objectivesTable = new Dictionary<string, GameEventSetting>();
                for (int i = 0; i < objectiveSettings.Count; i++)
                {
                    objectivesTable.Add(objectiveSettings[i].GetID, objectiveSettings[i]);
                }
            }
        }
        
        public AudioClip GetQuestCompletedAudioClip()
        {
            return completedAudioClip;
        }
        
        public AudioClip GetUnlockMapGoalCompletedAudioClip()
        {
            return unlockMapGoalAudioClip;
        }
        
        public AudioClip GetMapGoalCompletedAudioClip()
        {
            return mapGoalAudioClip;
        }

        public float GetCompletedVolume()
        {
            return completedVolume;
        }
        
        /// <summary>
        /// Returns the first stat of the given type, or null if none exists.
        /// </summary>
        public GlobalStat GetGlobalStatByType(GlobalStatType type)
        {
            for (int i = 0; i < globalStats.Count; i++)
            {
                if (globalStats[i].Type == type)
                {
                    return globalStats[i];
                }
            }

            return null;
        }        
        
        /// <summary>
        /// There is no check for an existing id or type. While an earlier stat of the same type
        /// remains, GetGlobalStatByType never returns a later one.
        /// </summary>
        public void AddGlobalStat(string name, string id, GlobalStatType type)
        {
            globalStats.Add(new GlobalStat(name, id, type));
        }
        
        /// <summary>
        /// Removes only the first stat with the id. The break ends the loop straight after
        /// RemoveAt, so the shifted indices are never read.
        /// </summary>
        public void RemoveGlobalStat(string id)
        {
            for (int i = 0; i < globalStats.Count; i++)
            {
                if (globalStats[i].StatID == id)
                {
                    globalStats.RemoveAt(i);
                    break;
                }
            }
        }

        public List<GlobalStat> GetAllGlobalStats()
        {
            return globalStats;
        }
    }
}
