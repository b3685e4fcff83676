/*
 * Serializable description of one prefab variant of a map feature. It holds the variant kind,
 * seasonal event, optional biome restriction, fallback flag, persistent ID and unlock data.
 * MapFeatures filters these by kind, seasonal event and biome when choosing what to spawn. When
 * asked to force a spawn and nothing passes, it adds the entries flagged UseAsFallback instead.
 * OnValidate rebuilds the inspector label, and MapFeature.OnValidate calls SetID to fill in or
 * refresh the ID.
 */
using MyBox;
using System;
using System.Collections.Generic;
using TerraScape.Objectives;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapFeatureVariant
    {
        [SerializeField, HideInInspector]
        private string name = "";
        [SerializeField]
        private HexCellFeatureVariant featureVariant;

        [SerializeField, FormerlySerializedAs("specialEventType")]
        private SeasonalEventType seasonalEventType = SeasonalEventType.DEFAULT;
        [SerializeField]
        private GameObject prefab;
        [SerializeField]
        private GameObject entityPrefab;

        [SerializeField, Range(0f, 1f)]
        private float minObjectScale = 1f;
        [SerializeField, Range(0f, 1f)]
        private float maxObjectScale = 1f;

        [SerializeField]
        private bool useOnSpecificBiomesOnly;
        [SerializeField, Header("Use only if this should be different from MapFeature.SpawnableBiome. MapFeature.SpawnableBiomes MUST contain this!")]
        private List<HexCellBiome> specificBiomes = new List<HexCellBiome>();
        [SerializeField, Tooltip("Check if this variant should be used as fallback if spawning is forced like eg. as MB reward")]
        private bool useAsFallback;

        /// <summary>
        /// GUID string written only by SetID and matched by MapFeatures.GetMapFeatureVariantByID. A
        /// stored ID therefore only resolves while this value stays the same.
        /// </summary>
        [SerializeField, ReadOnly()]
        private string id = string.Empty;

        [Header("Unlockables")]

        [SerializeField]
        private bool isUnlockable = false;

        [SerializeField]
        private ObjectiveUnlockID unlockID;

        [SerializeField]
        private string locaID = string.Empty;
        [SerializeField]
        private Sprite overrideImage = null;

        public string Name { get => name; }

        public HexCellFeatureVariant FeatureVariant { get => featureVariant; }
        public SeasonalEventType SeasonalEventType { get => seasonalEventType; }
        public GameObject Prefab { get => prefab; }
        public GameObject EntityPrefab { get => entityPrefab; }
        public float MinObjectScale { get => minObjectScale; }
        public float MaxObjectScale { get => maxObjectScale; }
        public bool UseOnSpecificBiomesOnly { get => useOnSpecificBiomesOnly; }

        public List<HexCellBiome> SpecificBiomes { get => specificBiomes; }
        public bool UseAsFallback { get => useAsFallback; }
        public string ID { get => id; }
        public bool IsUnlockable { get => isUnlockable; set => isUnlockable = value; }
        /// <summary>
        /// Both get and set pass through to the ID held by the unlockID field, which
        /// GetMapFeatureVariantByUnlockID compares against.
        /// </summary>
        public string UnlockID { get => unlockID.ID; set => unlockID.ID = value; }
        public ObjectiveUnlockID ObjectiveUnlockIDReference { get => unlockID; }
        public string LocaID { get => locaID; }
        public Sprite OverrideImage { get => overrideImage; }

        /// <summary>
        /// For example, kind X restricted to biomes A and B with prefab "Rock
        /// (UnityEngine.GameObject)" gives "(X) - [A,B] - Rock ". Fallback variants get "
        /// {FALLBACK}" appended. The final Replace removes Unity's type suffix from the prefab
        /// text. MapFeatures.GetMapFeatureVariantsByName matches against this label.
        /// </summary>
        public void OnValidate()
        {
            string postFix = "";
            if (UseOnSpecificBiomesOnly)
            {
                string specificBiomes = string.Join(",", SpecificBiomes);
                postFix = $"({FeatureVariant.ToString().ToUpper()}) - [{specificBiomes}] - {Prefab}";
            }
            else
            {
                postFix = $"({FeatureVariant.ToString().ToUpper()}) - {Prefab}";
            }

            if (UseAsFallback)
            {
                postFix = $"{postFix} {"{FALLBACK}"}";
            }
            name = postFix.Replace("(UnityEngine.GameObject)", "");
        }

        public void SetID()
        {
            // Each call creates a new random GUID and overwrites any previous ID.
            id = Guid.NewGuid().ToString();
        }
    }
}
