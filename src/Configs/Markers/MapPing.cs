/*
 * Inspector data for the map ping: localization id, preview and placed prefabs, sprite, ping sound
 * with its volume scale, and the allowed ground type.
 */
using System;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class MapPing
    {
        /// <summary>
        /// Localization Id
        /// </summary>
        [Header("Ping")]
        [SerializeField]
        private string markerLoca = "";
        [SerializeField]
        private GameObject previewPrefab = default;
        [SerializeField]
        private GameObject prefab = default;
        [SerializeField]
        private Sprite image = default;
        [SerializeField]
        private AudioClip pingSfx = default;
        /// <summary>
        /// Separate from Markers.PlaceSfxVolumeScale, which applies to the place and denied sounds.
        /// </summary>
        [SerializeField]
        private float placeSfxVolumeScale = 1f;

        /// <summary>
        /// Defaults to GroundType.All, whereas MapMarker's groundType starts at the enum's default
        /// value.
        /// </summary>
        [Header("Constraints")]
        [SerializeField]
        private GroundType groundType = GroundType.All;

        public string MarkerLoca { get => markerLoca; }

        public GameObject PreviewPrefab { get => previewPrefab; }
        public GameObject Prefab { get => prefab; }
        public Sprite Image { get => image; }
        public AudioClip PingSfx { get => pingSfx; }

        public float PlaceSfxVolumeScale { get => placeSfxVolumeScale; }

        public GroundType GroundType { get => groundType; }
    }
}
