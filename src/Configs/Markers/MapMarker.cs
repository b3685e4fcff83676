/*
 * Inspector data for one map marker type: name, localization id, range, prefab, sprite and allowed
 * ground type, plus two ways to build its tooltip localization key.
 */
using MyBox;
using System;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public class MapMarker
    {
        [Header("Marker")]
        [SerializeField]
        private string markerName = "";
        /// <summary>
        /// Localization Id
        /// </summary>
        [SerializeField]
        private string markerLoca = "";
        [SerializeField]
        private MapMarkerType markerType = default;
        [SerializeField]
        private int markerRange = default;
        
        [SerializeField]
        private GameObject prefab = default;
        [SerializeField]
        private Sprite image = default;

        [Header("Constraints")]
        [SerializeField]
        private GroundType groundType = default;

        public string MarkerName { get => markerName; }
        public MapMarkerType MarkerType { get => markerType; }
        public int MarkerRange { get => markerRange; }
        public string MarkerLoca { get => markerLoca; }
        
        public GameObject Prefab { get => prefab; }
        public Sprite Image { get => image; }
        
        public GroundType GroundType { get => groundType; }

        /// <summary>
        /// Not serialized, so it starts empty on every load and is filled on the first read of
        /// TooltipLocaCached.
        /// </summary>
        private string _tooltipLoca = string.Empty;
        public string TooltipLoca 
        { 
            // Rebuilt on every read as the trimmed markerLoca followed by Helper.tooltipAppendix.
            get => MarkerLoca.Trim() + Helper.tooltipAppendix; 
        }
        public string TooltipLocaCached 
        { 
            get 
            {
                // The first read stores the built key, so later changes to markerLoca are not seen
                // here, while TooltipLoca reflects them.
                if (_tooltipLoca == string.Empty)
                {
                    _tooltipLoca = MarkerLoca.Trim() + Helper.tooltipAppendix;
                }

                return _tooltipLoca;
            }
        }
    }
}
