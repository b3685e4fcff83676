/*
 * Serializable definition of one map feature type: sprites, blocker flag, random-spawn settings,
 * density, ambient audio, preview color and a list of prefab variants. MapFeatures calls its
 * OnValidate during the asset's own validation. That pass regenerates the name and display labels
 * from the feature type. It also gives a fresh ID to any variant lacking one, and to the last
 * variant when its ID equals the one before it.
 */
using MyBox;
using System;
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapFeature
    {
        [HideInInspector]
        public string displayName = "";

        public string Name { get => name; }
        [SerializeField, HideInInspector]
        private string name = "";
        [SerializeField]
        private Sprite image;
        public Sprite Image { get => image; }
        [SerializeField]
        private Sprite bakedImage;
        public Sprite BakedImage { get => bakedImage; }
        [SerializeField]
        private HexCellFeature featureType;
        public HexCellFeature FeatureType { get => featureType; }
        [SerializeField]
        private bool isBlocker;
        public bool IsBlocker { get => isBlocker; }

        [SerializeField]
        private bool canBeRandomlySpawned = true;
        public bool CanBeRandomlySpawned { get => canBeRandomlySpawned; }

        [SerializeField, ConditionalField(nameof(canBeRandomlySpawned))]
        private RandomSpawnSettings randomSpawnSettings;
        public RandomSpawnSettings RandomSpawnSettings { get => randomSpawnSettings; }
        [SerializeField, Range(0f, 1f), FormerlySerializedAs("spawnDesitiy")]
        private float spawnDensitiy = 1f;
        public float SpawnDensitiy { get => spawnDensitiy; }
        /// <summary>
        /// The first variant's prefab stands for the whole feature; this is null when the variant
        /// list is null or empty.
        /// </summary>
        public GameObject featurePrefab { get { return Variants != null && Variants.Count > 0 ? Variants[0].Prefab : null; } }

        [SerializeField, ArrayElementTitle("seasonalEventType", "name")]
        private List<MapFeatureVariant> variants = new List<MapFeatureVariant>();
        public List<MapFeatureVariant> Variants { get => variants; }

        [SerializeField]
        private AudioClip ambientClip;
        public AudioClip AmbientClip { get => ambientClip; }
        [SerializeField]
        private float ambientVolume = 1f;
        public float AmbientVolume { get => ambientVolume; }

        [SerializeField]
        private Color previewColor;
        public Color PreviewColor { get => previewColor; }

        /// <summary>
        /// string.Empty marks the tooltip ID as not yet computed.
        /// </summary>
        private string _tooltipLoca = string.Empty;

        /// <summary>
        /// Computed from FeatureType on first read and then reused. If the helper ever returned an
        /// empty string, it would be recomputed on every read.
        /// </summary>
        public string TooltipLocaCached
        {
            get
            {
                if (_tooltipLoca == string.Empty)
                {
                    _tooltipLoca = Helper.ToTooltipLocaId(FeatureType);
                }
                return _tooltipLoca;
            }
        }

        public void OnValidate()
        {
            // Blocker features get a " - BLOCKER" suffix in the inspector label only; Name stays
            // the plain camel-cased type, which GetMapFeatureByName matches against.
            string blockerPostfix = IsBlocker ? " - BLOCKER" : "";
            name = FeatureType.ToString().ToCamelCase();
            displayName = $"{FeatureType.ToString().ToCamelCase()}{blockerPostfix}".Replace("(UnityEngine.GameObject)", "");

            for (int i = 0; i < variants.Count; i++)
            {
                variants[i].OnValidate();
                // A variant gets a new GUID when its ID is empty. The last variant also gets one
                // when its ID equals its predecessor's, as with a copied last entry. Only that
                // final pair is compared; the Count >= 2 check keeps i - 1 from going below zero.
                if (string.IsNullOrEmpty(variants[i].ID) || (variants.Count >= 2 && i == variants.Count - 1 && variants[i].ID == variants[i - 1].ID))
                {
                    variants[i].SetID();
                }
            }
        }
    }
}
