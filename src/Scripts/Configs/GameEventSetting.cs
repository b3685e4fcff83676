/*
 * Serializable settings for one game event: a name, an ID and a prefab, each read-only outside;
 * SetBaseValues overwrites name and ID but leaves the prefab unchanged.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class GameEventSetting
    {
        [SerializeField]
        private string name = string.Empty;
        [SerializeField]
        private string id = string.Empty;
        [SerializeField]
        private GameObject prefab;

        public string GetName => name;
        public string GetID => id;
        public GameObject GetPrefab => prefab;

        public void SetBaseValues(string name, string id)
        {
            this.name = name;
            this.id = id;
        }
    }
}
