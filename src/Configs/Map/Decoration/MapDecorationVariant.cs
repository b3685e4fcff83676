/*
 * Serializable settings for one decoration variant: the seasonal event it belongs to, its prefab,
 * its relative spawn weight, a scale range and a once-per-cell flag.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapDecorationVariant
    {
        [HideInInspector]
        public string name = "";

        /// <summary>
        /// Data serialized under any of these three older field names still loads into this field.
        /// </summary>
        [FormerlySerializedAs("decorationVariant"), FormerlySerializedAs("decorationVariantType"), FormerlySerializedAs("specialEventType")]
        public SeasonalEventType seasonalEventType;
        public GameObject prefab;


        [Range(0, 100)]
        public int spawnWeight = 1;
        [Range(0f, 1f)]
        public float minObjectScale = .7f;
        [Range(0f, 1f)]
        public float maxObjectScale = 1f;
        public bool spawnMaxOncePerCell = false;
    }
}
