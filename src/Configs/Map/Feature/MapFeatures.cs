/*
 * ScriptableObject registry of all map features, with a separate entry returned for
 * HexCellFeature.NONE. It also holds shared VFX prefabs and an unlock tooltip key. Lookups resolve
 * a feature by type or name, then a variant by ID, unlock ID or label. Spawn queries come in two
 * steps. First, find which features may randomly spawn in a biome, grouped by priority. Then find
 * which variants of one feature fit a variant kind, seasonal event and biome, optionally picking
 * one at random. OnValidate forwards to each feature so its labels and variant IDs stay current.
 */
using MyBox;
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "MapFeatures", menuName = "TerraScape/Map/MapFeatures", order = 1)]
    public class MapFeatures : ScriptableObject
    {
        [Header("Vfx")]
        [SerializeField]
        private GameObject spawnFeatureVfx;
        public GameObject SpawnFeatureVfx { get => spawnFeatureVfx; }
        [SerializeField]
        private GameObject removeFeatureVfx;
        public GameObject RemoveFeatureVfx { get => removeFeatureVfx; }

        [SerializeField]
        private GameObject changeBiomeVfx;
        public GameObject ChangeBiomeVfx { get => changeBiomeVfx; }

        [SerializeField, ArrayElementTitle("displayName")]
        [Header("Features")]
        private List<MapFeature> mapFeatures;

        [SerializeField]
        [Header("NONE Feature")]
        private MapFeature mapFeatureNone;

        [Header("Unlock")]
        [SerializeField]
        private string metaRewardUnlockTooltipLocaID = "metareward_featurevariant";

        public string MetaRewardUnlockTooltipLocaID => metaRewardUnlockTooltipLocaID;

        void OnValidate()
        {
            foreach (MapFeature mapFeature in mapFeatures)
            {
                mapFeature.OnValidate();
            }
        }

        /// <summary>
        /// Returns the serialized list itself, not a copy, so changes made through it alter the
        /// asset's data.
        /// </summary>
        public List<MapFeature> GetAllMapFeatures()
        {
            return mapFeatures;
        }

        /// <summary>
        /// NONE skips the search and returns the dedicated entry. Any other type returns the first
        /// match in list order, or null when no feature has that type.
        /// </summary>
        public MapFeature GetMapFeatureByType(HexCellFeature feature)
        {
            if (feature == HexCellFeature.NONE)
            {
                return mapFeatureNone;
            }
            for (int i = 0; i < mapFeatures.Count; i++)
            {
                if (mapFeatures[i].FeatureType == feature)
                {
                    return mapFeatures[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Compares against the camel-cased name that MapFeature.OnValidate derives from the
        /// feature type. The first match wins; null when none match.
        /// </summary>
        public MapFeature GetMapFeatureByName(string name)
        {

            for (int i = 0; i < mapFeatures.Count; i++)
            {
                if (mapFeatures[i].Name == name)
                {
                    return mapFeatures[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the feature by type first, so passing NONE searches the dedicated NONE entry's
        /// variants. Returns null when either the feature or a matching ID is missing.
        /// </summary>
        public MapFeatureVariant GetMapFeatureVariantByID(HexCellFeature feature, string id)
        {
            MapFeature mapFeature = GetMapFeatureByType(feature);
            if (mapFeature != null)
            {
                for (int i = 0; i < mapFeature.Variants.Count; i++)
                {
                    if (mapFeature.Variants[i].ID == id)
                    {
                        return mapFeature.Variants[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Compares each variant's unlock ID, read through its unlockID field; the first match is
        /// returned, otherwise null.
        /// </summary>
        public MapFeatureVariant GetMapFeatureVariantByUnlockID(HexCellFeature feature, string id)
        {
            MapFeature mapFeature = GetMapFeatureByType(feature);
            if (mapFeature != null)
            {
                for (int i = 0; i < mapFeature.Variants.Count; i++)
                {
                    if (mapFeature.Variants[i].UnlockID == id)
                    {
                        return mapFeature.Variants[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every variant whose generated label equals variantName, since labels built from
        /// kind, biomes and prefab can repeat. Returns an empty list, never null, when the feature
        /// or any match is missing.
        /// </summary>
        public List<MapFeatureVariant> GetMapFeatureVariantsByName(string featureName, string variantName)
        {
            List<MapFeatureVariant> foundVariants = new List<MapFeatureVariant>();

            MapFeature mapFeature = GetMapFeatureByName(featureName);
            if (mapFeature != null)
            {
                for (int i = 0; i < mapFeature.Variants.Count; i++)
                {
                    if (mapFeature.Variants[i].Name == variantName)
                    {
                        foundVariants.Add(mapFeature.Variants[i]);
                    }
                }
            }

            return foundVariants;
        }

        /// <summary>
        /// Groups the features that can spawn randomly in this biome, keyed by their spawnPrio. For
        /// example, qualifying features with priorities 2, 2 and 5 give key 2 with two features in
        /// list order, and key 5 with one. Any blocker other than NONE or river yields an empty
        /// dictionary. The dictionary itself imposes no ordering on the priorities.
        /// </summary>
        public Dictionary<int, List<MapFeature>> GetSpawnableFeaturesTypesForBiomeAndBlocker(HexCellBiome biome, HexCellFeature blocker)
        {
            Dictionary<int, List<MapFeature>> spawnableFeatures = new Dictionary<int, List<MapFeature>>();

            for (int i = 0; i < mapFeatures.Count; i++)
            {
                if (mapFeatures[i].CanBeRandomlySpawned)
                {
                    if (mapFeatures[i].RandomSpawnSettings.spawnableBiomes.Contains(biome))
                    {
                        // && binds tighter than ||, so this reads as: no blocker, or a river
                        // blocker together with a feature that allows river spawning.
                        if ((blocker == HexCellFeature.NONE) || blocker == HexCellFeature.river && mapFeatures[i].RandomSpawnSettings.canSpawnOnRiver)
                        {
                            if (spawnableFeatures.TryGetValue(mapFeatures[i].RandomSpawnSettings.spawnPrio, out List<MapFeature> value))
                            {
                                value.Add(mapFeatures[i]);
                                spawnableFeatures[mapFeatures[i].RandomSpawnSettings.spawnPrio] = value;
                            }
                            else
                            {
                                spawnableFeatures.Add(mapFeatures[i].RandomSpawnSettings.spawnPrio, new List<MapFeature> { mapFeatures[i] });
                            }
                        }
                    }
                }
            }

            return spawnableFeatures;
        }

        /// <summary>
        /// Resolves the feature by type and delegates; NONE resolves to the dedicated NONE entry,
        /// and an unknown type gives an empty list.
        /// </summary>
        public List<MapFeatureVariant> GetFeatureVariantsForBiomeByType(HexCellFeature feature, HexCellBiome biome, HexCellFeatureVariant variant, bool forceSpawnFallback = false, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            MapFeature mapFeature = GetMapFeatureByType(feature);
            return GetFeatureVariantsForBiomeByType(mapFeature, biome, variant, forceSpawnFallback, currentSeasonalEventType);
        }

        /// <summary>
        /// A variant qualifies when three things hold. Its kind must equal variant, its seasonal
        /// event must be DEFAULT or the current event, and it must be either unrestricted or list
        /// the biome. With the current event left at DEFAULT, only DEFAULT variants pass.
        /// </summary>
        public List<MapFeatureVariant> GetFeatureVariantsForBiomeByType(MapFeature mapFeature, HexCellBiome biome, HexCellFeatureVariant variant, bool forceSpawnFallback = false, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            List<MapFeatureVariant> spawnableVariants = new List<MapFeatureVariant>();

            if (mapFeature != null)
            {
                for (int i = 0; i < mapFeature.Variants.Count; i++)
                {
                    if (mapFeature.Variants[i].FeatureVariant == variant)
                    {
                        if (mapFeature.Variants[i].SeasonalEventType == SeasonalEventType.DEFAULT || mapFeature.Variants[i].SeasonalEventType == currentSeasonalEventType)
                        {
                            if (!mapFeature.Variants[i].UseOnSpecificBiomesOnly || mapFeature.Variants[i].SpecificBiomes.Contains(biome))
                            {
                                spawnableVariants.Add(mapFeature.Variants[i]);
                            }
                        }
                    }
                }

                //if no variant was added and forceSpawn is true add fallback variants
                if (spawnableVariants.Count < 1 & forceSpawnFallback)
                {
                    // Fallback variants are added without checking kind, season or biome, and only
                    // when the regular filter found nothing.
                    for (int i = 0; i < mapFeature.Variants.Count; i++)
                    {
                        if (mapFeature.Variants[i].UseAsFallback)
                        {
                            spawnableVariants.Add(mapFeature.Variants[i]);
                        }
                    }
                }
            }
            return spawnableVariants;
        }

        /// <summary>
        /// Resolves the feature by type, then picks among the filtered variants using the
        /// single-kind rules and optional fallback.
        /// </summary>
        public MapFeatureVariant GetRandomFeatureVariantForBiomeByType(HexCellFeature feature, HexCellBiome biome, HexCellFeatureVariant variant, bool forceSpawnFallback = false, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            MapFeature mapFeature = GetMapFeatureByType(feature);
            return GetRandomFeatureVariantForBiome(mapFeature, biome, variant, forceSpawnFallback, currentSeasonalEventType);
        }

        /// <summary>
        /// Returns null rather than calling GetRandomObjectFromList on an empty list; variants
        /// carry no weight, so the pick is left entirely to that helper.
        /// </summary>
        public MapFeatureVariant GetRandomFeatureVariantForBiome(MapFeature feature, HexCellBiome biome, HexCellFeatureVariant variant, bool forceSpawnFallback = false, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            List<MapFeatureVariant> foundVariants = GetFeatureVariantsForBiomeByType(feature, biome, variant, forceSpawnFallback, currentSeasonalEventType);

            if (foundVariants.Count > 0)
            {
                return foundVariants.GetRandomObjectFromList();
            }

            return null;
        }

        /// <summary>
        /// Overload that accepts several variant kinds. It has no fallback option, so an empty
        /// filter result returns null.
        /// </summary>
        public MapFeatureVariant GetRandomFeatureVariantForBiome(MapFeature feature, HexCellBiome biome, List<HexCellFeatureVariant> variants, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            List<MapFeatureVariant> foundVariants = GetFeatureVariantForBiome(feature, biome, variants, currentSeasonalEventType);

            if (foundVariants.Count > 0)
            {
                return foundVariants.GetRandomObjectFromList();
            }

            return null;
        }

        /// <summary>
        /// Applies the same season and biome rules as the single-kind filter, but a variant passes
        /// when its kind is any entry in variants. A null feature or a null kind list gives an
        /// empty list.
        /// </summary>
        public List<MapFeatureVariant> GetFeatureVariantForBiome(MapFeature mapFeature, HexCellBiome biome, List<HexCellFeatureVariant> variants, SeasonalEventType currentSeasonalEventType = SeasonalEventType.DEFAULT)
        {
            List<MapFeatureVariant> spawnableVariants = new List<MapFeatureVariant>();

            if (mapFeature != null && variants != null)
            {
                for (int i = 0; i < mapFeature.Variants.Count; i++)
                {
                    if (variants.Contains(mapFeature.Variants[i].FeatureVariant))
                    {
                        if (mapFeature.Variants[i].SeasonalEventType == SeasonalEventType.DEFAULT || mapFeature.Variants[i].SeasonalEventType == currentSeasonalEventType)
                        {
                            if (!mapFeature.Variants[i].UseOnSpecificBiomesOnly)
                            {
                                spawnableVariants.Add(mapFeature.Variants[i]);
                            }
                            else
                            {
                                if (mapFeature.Variants[i].SpecificBiomes.Contains(biome))
                                {
                                    spawnableVariants.Add(mapFeature.Variants[i]);
                                }
                            }
                        }
                    }
                }

            }
            return spawnableVariants;
        }

        /// <summary>
        /// Unknown types give white with alpha 0 instead of null, since Color is a value type.
        /// </summary>
        public Color GetPreviewColorByType(HexCellFeature feature)
        {
            MapFeature mapFeature = GetMapFeatureByType(feature);
            if (mapFeature != null)
            {
                return mapFeature.PreviewColor;
            }
            return new Color(1, 1, 1, 0);
        }
    }
}
