/*
 * ScriptableObject that holds decoration sets keyed by biome and picks a weighted random variant
 * from one set. Lookups scan the list in order, so the first set for a biome wins. The editor
 * validation pass is forwarded to each set.
 */
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "MapDecorations", menuName = "TerraScape/Map/MapDecorations", order = 3)]
    public class MapDecorations : ScriptableObject
    {
        [SerializeField, ArrayElementTitle("biome")]
        private List<MapDecoration> mapDecorations;

        void OnValidate()
        {
            foreach (MapDecoration mapDecoration in mapDecorations)
            {
                mapDecoration.OnValidate();
            }
        }

        public MapDecoration GetDecorationByBiome(HexCellBiome biome)
        {
            for (int i = 0; i < mapDecorations.Count; i++)
            {
                if (mapDecorations[i].Biome == biome)
                {
                    return mapDecorations[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Picks by cumulative weight. For example, weights 1, 3 and 6 sum to 10; a drawn value
        /// below 1 selects the first variant, below 4 the second, and below 10 the third. Returns
        /// null for a null set, or when GetVariants yields an empty list, because then neither loop
        /// runs.
        /// </summary>
        public MapDecorationVariant GetRandomMapDecorationVariant(MapDecoration mapDecoration, SeasonalEventType additionalSeasonalEventType = SeasonalEventType.DEFAULT)
        {

            int weightSum = 0;
            if (mapDecoration != null)
            {
                List<MapDecorationVariant> variants = mapDecoration.GetVariants(additionalSeasonalEventType);

                for (int i = 0; i < variants.Count; i++)
                {
                    weightSum += variants[i].spawnWeight;
                }
                int randomValue = Helper.RandomRange(0, weightSum);
                int upperBound = 0;

                for (int i = 0; i < variants.Count; i++)
                {
                    upperBound += variants[i].spawnWeight;
                    if (randomValue < upperBound)
                    {
                        return variants[i];
                    }
                }
            }
            return null;
        }
    }
}
