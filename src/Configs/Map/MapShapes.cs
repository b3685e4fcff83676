/*
 * Looks up map-shape and landscape configuration entries by their enum key in two inspector-filled
 * lists, returning null when no entry carries that key.
 */
namespace TerraScape.Configs
{
    using System.Collections.Generic;
    using UnityEngine;

    [CreateAssetMenu(fileName = "MapShapes", menuName = "TerraScape/Map/MapShapes", order = 1)]
    public class MapShapes : ScriptableObject
    {
        /// <summary>
        /// Public as well as serialized, so other code can edit these lists directly; both lookups
        /// search them in list order.
        /// </summary>
        [SerializeField]
        [ArrayElementTitle("mapShape")]
        public List<MapShapeConfigurations> mapShapeConfigs;

        [SerializeField]
        [ArrayElementTitle("landscapeType")]
        public List<LandscapeConfigurations> landscapeConfigs;

        /// <summary>
        /// Function that returns the MapShapeConfigurations by the corresponding MapShape
        /// </summary>
        /// <param name="mapShape"></param>
        /// <returns></returns>
        public MapShapeConfigurations? GetMapShapeConfigurationsByMapShape(MapShape mapShape)
        {
            // FindIndex gives -1 on no match and otherwise the first matching index, so with
            // duplicate shapes only the earliest entry is ever returned.
            int index = mapShapeConfigs.FindIndex(x => x.mapShape == mapShape);
            
            if (index > -1)
            {
                return mapShapeConfigs[index];
            }

            return null;
        }

        /// <summary>
        /// Function that returns the LandscapeConfigurations by the corresponding LandscapeType
        /// </summary>
        /// <param name="landscapeType"></param>
        /// <returns></returns>
        public LandscapeConfigurations? GetLandscapeConfigurationsByLandscapeType(LandscapeType landscapeType)
        {
            // Same first-match, -1-on-miss rule as the map-shape lookup, keyed by landscapeType.
            int index = landscapeConfigs.FindIndex(x => x.landscapeType == landscapeType);

            if (index > -1)
            {
                return landscapeConfigs[index];
            }

            return null;
        }
    }
}
