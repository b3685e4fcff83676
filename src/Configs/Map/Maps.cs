/*
 * Editor-created asset that holds every map, a chunk-count table per map size and a decks
 * reference. Lookups scan the arrays in asset order and return the first match or null. The preset
 * lists filter on the effective IsScenarioTerra and IsKingdomTerra flags and sort by preset
 * position.
 */
using System.Linq;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Maps", menuName = "TerraScape/Map/Maps", order = 1)]
    public class Maps : ScriptableObject
    {
        [SerializeField, ArrayElementTitle("mapSize", "chunkCount")] private MapChunkSize[] mapChunkSizes;
        
        [Header("Maps")]
        [SerializeField] private Map[] mapInfos;
        public Decks decks;

        /// <summary>
        /// Unity calls this in the editor when the asset changes; each Map then rebuilds its
        /// display name and gets an id if it has none.
        /// </summary>
        private void OnValidate()
        {
            foreach (var mapInfo in mapInfos)
            {
                mapInfo.OnValidate();
            }
        }

        /// <summary>
        /// Returns the first entry for the size, or null when no entry has it.
        /// </summary>
        public MapChunkSize? GetMapChunkSizesBySize(MapSize size)
        {
            foreach (var mapInfo in mapChunkSizes)
            {
                if (mapInfo.mapSize == size)
                {
                    return mapInfo;
                }
            }

            return null;
        }

        public Map[] GetAllMaps()
        {
            return mapInfos;
        }
        
        public Map[] GetAllMapPresets()
        {
            return mapInfos.Where(x => x.UseAsPreset).ToArray();
        }

        /// <summary>
        /// OrderBy is stable, so scenarios that share a position keep their asset order. A map with
        /// both preset flags set is left out here and listed among the kingdom presets.
        /// </summary>
        public Map[] GetOrderedScenarioPresets()
        {
            return mapInfos.Where(x => x.IsScenarioTerra).OrderBy(x => x.ScenarioPresetPosition).ToArray();
        }

        public Map[] GetOrderedFreeKingdomPresets()
        {
            return mapInfos.Where(x => x.IsKingdomTerra).OrderBy(x => x.KingdomPresetPosition).ToArray();
        }

        /// <summary>
        /// Returns the first map in asset order that matches all three values, or null when none
        /// does.
        /// </summary>
        public Map GetMapPreset(MapSize size, MapShape shape, LandscapeType landscape)
        {
            for (int i = 0; i < mapInfos.Length; i++)
            {
                if (mapInfos[i].MapShape == shape && mapInfos[i].MapSize == size &&
                    mapInfos[i].LandscapeType == landscape)
                {
                    return mapInfos[i];
                }
            }

            return null;
        }

        public Map GetMapBySizeAndShape(MapSize size, MapShape shape)
        {
            foreach (var map in mapInfos)
            {
                if (map.MapSize == size && map.MapShape == shape)
                {
                    return map;
                }
            }

            return null;
        }
    }
}
