using UnityEngine;

namespace TerraScape.Configs
{
    /// <summary>
    /// Asset with the marker definitions, marker colors, the ping, and the placement sounds.
    /// </summary>
    [CreateAssetMenu(fileName = "Markers", menuName = "TerraScape/Markers/Markers", order = 1)]
    public class Markers : ScriptableObject
    {
        [SerializeField]
        private AudioClip placeSfx = default;
        [SerializeField]
        private AudioClip placeSfxDenied = default;
        /// <summary>
        /// One scale for both placeSfx and placeSfxDenied.
        /// </summary>
        [SerializeField]
        private float placeSfxVolumeScale = 1f;
        
        [SerializeField]
        private MapMarker[] mapMarkers = default;

        [SerializeField]
        private MapMarkerColor[] mapMarkerColors = default;

        [SerializeField]
        private MapPing mapPing = default;

        /// <summary>
        /// AudioClip played for the Ping
        /// </summary>
        public AudioClip PlaceSfx { get => placeSfx; }
        /// <summary>
        /// AudioClip played for the Denied Ping
        /// </summary>
        public AudioClip PlaceSfxDenied { get => placeSfxDenied; }
        /// <summary>
        /// Volume scale for the Ping and Denied Ping sounds
        /// </summary>
        public float PlaceSfxVolumeScale { get => placeSfxVolumeScale; }
        /// <summary>
        /// An Array of MapMarker.
        /// </summary>
        public MapMarker[] MapMarkers { get => mapMarkers; }
        /// <summary>
        /// An Array of MapMarkerColor.
        /// </summary>
        public MapMarkerColor[] MapMarkerColors { get => mapMarkerColors; }
        /// <summary>
        /// MapPing 
        /// </summary>
        public MapPing MapPing { get => mapPing; }

        /// <summary>
        /// Searches for a MapMarker with the given MapMarkerType.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public MapMarker GetMarkerByType(MapMarkerType type)
        {
            // The first marker with the given type wins. The result is null when no marker has
            // that type.
            for (int index = 0; index < mapMarkers.Length; index++)
            {
                if (mapMarkers[index].MarkerType == type)
                {
                    return mapMarkers[index];
                }
            }

            return null;
        }

        /// <summary>
        /// Searches for a MapMarkerColor with the given MapMarkerColorType.
        /// Does not return anything for MapMarkerColorType default.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public MapMarkerColor? GetMapMarkerColorByType(MapMarkerColorType type)
        {
            // The default color type means no color, so the method returns null without searching.
            // An entry configured with the default type is never returned.
            if (type == default)
            {
                return null;
            }

            for (int index = 0; index < mapMarkerColors.Length; index++)
            {
                if (mapMarkerColors[index].mapMarkerColorType == type)
                {
                    return mapMarkerColors[index];
                }
            }

            return null;
        }
    }
}
