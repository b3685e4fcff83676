/*
 * Asset holding the hint event settings and one tooltip prefab. Settings are found by ID with a
 * linear scan. Whenever the asset is validated in the editor, each setting whose prefab has a
 * GameEvent component gets that prefab's name and the component's ID passed back into it, so the
 * IDs looked up by GetSettingByID follow the prefabs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Hints", menuName = "TerraScape/GameEvents/HintDB", order = 1)]
    public class Hints : ScriptableObject
    {
        [SerializeField, ArrayElementTitle("id", "name", seperator = " \t ||  ")]
        private List<GameEventSetting> hintSettings = new List<GameEventSetting>();

        [SerializeField]
        private GameObject hintTooltipPrefab;

        /// <summary>
        /// If IDs repeat, the first matching setting wins; null comes back when none matches.
        /// </summary>
        public GameEventSetting GetSettingByID(string id)
        {
            for (int i = 0; i < hintSettings.Count; i++)
            {
                if (hintSettings[i].GetID == id)
                    return hintSettings[i];
            }

            return null;
        }

        public List<GameEventSetting> GetAllSettings() => hintSettings;

        public GameObject GetTooltipPrefab() => hintTooltipPrefab;

        private void OnValidate()
        {
            if (hintSettings == null || hintSettings.Count == 0)
                return;
            
            for (int i = 0; i < hintSettings.Count; i++)
            {
                // Settings without a prefab, or whose prefab lacks a GameEvent, keep their stored
                // values.
                if (hintSettings[i].GetPrefab != null)
                {
                    if (hintSettings[i].GetPrefab.GetComponent<GameEvents.GameEvent>() != null)
                    {
                        var gameEvent = hintSettings[i].GetPrefab.GetComponent<GameEvents.GameEvent>();
                        string id = gameEvent.ID;
                        string name = hintSettings[i].GetPrefab.name;
                        hintSettings[i].SetBaseValues(name, id);
                    }
                }
            }
        }
    }
}
