/*
 * Per-biome decoration settings: a spawn density from 0 to 1 and a list of prefab variants, each
 * tied to a seasonal event type. Variants are filtered by season on request and named after their
 * prefabs in the editor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapDecoration
    {
        [SerializeField, FormerlySerializedAs("property")]
        private HexCellBiome biome;

        public HexCellBiome Biome => biome;

        [SerializeField, Range(0, 1), FormerlySerializedAs("spawnDesitiy")]
        private float spawnDensitiy = 0.1f;

        public float SpawnDensitiy => spawnDensitiy;
        
        [SerializeField]
        [ArrayElementTitle("seasonalEventType", "name", "spawnWeight", seperator = "\t || ", seperator1 = "\t | Weight: ")]
        private List<MapDecorationVariant> variants = new List<MapDecorationVariant>();

        /// <summary>
        /// Returns a new list holding the DEFAULT variants plus those of the requested event; with
        /// the default argument, only DEFAULT variants are returned.
        /// </summary>
        public List<MapDecorationVariant> GetVariants(SeasonalEventType additionalSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            List<MapDecorationVariant> retList = new List<MapDecorationVariant>();
            
            for (int i = 0; i < variants.Count; i++)
            {
                if (variants[i].seasonalEventType == SeasonalEventType.DEFAULT || variants[i].seasonalEventType == additionalSeasonalEventType)
                {
                    retList.Add(variants[i]);
                }
            }

            return retList;
        }
        
        /// <summary>
        /// Every variant needs a prefab here; a prefab named Rock turns "Rock
        /// (UnityEngine.GameObject)" into "Rock " with a trailing space.
        /// </summary>
        public void OnValidate()
        {
            foreach (var variant in variants)
            {
                variant.name = variant.prefab.ToString().Replace("(UnityEngine.GameObject)", "");
            }
        }
    }
}
