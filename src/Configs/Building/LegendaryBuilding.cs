/*
 * Holds the inspector-edited overrides for a legendary variant of a building and turns them into
 * lookup tables. CreateInfluenceTables takes the eight influence and highlight tables of the base
 * building and copies them into this object's public dictionaries, so those dictionaries are empty
 * until it runs. It then lays each of the four override lists over its matching pair of tables.
 * Points come from the override for every listed type, while a highlight is added only when the
 * override sets it, or replaced when the base table already has that key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class LegendaryBuilding
    {
        [SerializeField]
        private LegendaryBuildingType legendaryBuildingType;

        public LegendaryBuildingType LegendaryBuildingType => legendaryBuildingType;

        [SerializeField]
        private string descriptionLocaString = "";

        public string DescriptionLocaString => descriptionLocaString;

        [SerializeField]
        private Sprite customFrame;
        public Sprite CustomFrame => customFrame;

        [Header("Overrides")]
        [SerializeField]
        private int recyclePoints;
        /// <summary>
        /// Returned exactly as serialized; nothing here combines it with the base building's value.
        /// </summary>
        [SerializeField] public int RecyclePoints => recyclePoints;

        [SerializeField, Tooltip("Set to -1 if it should not override the original building's range")]
        private int range = -1;

        /// <summary>
        /// Only stored here; the -1 value named in the tooltip is left for callers to interpret.
        /// </summary>
        public int Range => range;

        /// <summary>
        /// Serialized override entries, each giving a type, Points and a Highlight flag; only
        /// CreateInfluenceTables reads them.
        /// </summary>
        [SerializeField]
        private List<Building.BuildingInfluence> buildingInfluenceOverride = new();
        [SerializeField]
        private List<Building.MergedBuildingInfluence> mergedBuildingInfluenceOverride = new();
        [SerializeField]
        private List<Building.MapFeatureInfluence> mapFeatureInfluenceOverride = new();
        [SerializeField]
        private List<Building.MapBiomeInfluence> mapBiomeInfluenceOverride = new();

        /// <summary>
        /// Results of CreateInfluenceTables, keyed by the building, merged building, feature or
        /// biome enum value cast to int, and holding points.
        /// </summary>
        public Dictionary<int, int> buildingInfluenceTable = new();
        public Dictionary<int, int> mergedBuildingInfluenceTable = new();
        public Dictionary<int, int> featureInfluenceTable = new();
        public Dictionary<int, int> biomeInfluenceTable = new();

        /// <summary>
        /// Highlight results for the same four key spaces; a missing key means neither the base
        /// table nor an override highlighted that type.
        /// </summary>
        public Dictionary<int, bool> buildingHighlightInfluenceTable = new();
        public Dictionary<int, bool> mergedBuildingHighlightInfluenceTable = new();
        public Dictionary<int, bool> featureHighlightInfluenceTable = new();
        public Dictionary<int, bool> biomeHighlightInfluenceTable = new();

        [Header("Additional Features")]
        [SerializeField]
        private RangeReward rangeReward;
        public RangeReward RangeReward => rangeReward;

        /// <summary>
        /// Must run before the tables are read, and may be run again: each call starts over from
        /// the passed base tables, so overrides are never stacked from a previous call.
        /// </summary>
        public void CreateInfluenceTables(Dictionary<int, int> buildingInfluenceTable, Dictionary<int, int> mergedBuildingInfluenceTable, Dictionary<int, int> featureInfluenceTable, Dictionary<int, int> biomeInfluenceTable,
                                            Dictionary<int, bool> buildingHighlightInfluenceTable, Dictionary<int, bool> mergedBuildingHighlightInfluenceTable, Dictionary<int, bool> featureHighlightInfluenceTable, Dictionary<int, bool> biomeHighlightInfluenceTable)
        {
            // Builds new dictionaries from the arguments, so writing the overrides below leaves
            // the caller's base tables unchanged.
            this.buildingInfluenceTable = new Dictionary<int, int>(buildingInfluenceTable);
            this.mergedBuildingInfluenceTable = new Dictionary<int, int>(mergedBuildingInfluenceTable);
            this.featureInfluenceTable = new Dictionary<int, int>(featureInfluenceTable);
            this.biomeInfluenceTable = new Dictionary<int, int>(biomeInfluenceTable);

            this.buildingHighlightInfluenceTable = new Dictionary<int, bool>(buildingHighlightInfluenceTable);
            this.mergedBuildingHighlightInfluenceTable = new Dictionary<int, bool>(mergedBuildingHighlightInfluenceTable);
            this.featureHighlightInfluenceTable = new Dictionary<int, bool>(featureHighlightInfluenceTable);
            this.biomeHighlightInfluenceTable = new Dictionary<int, bool>(biomeHighlightInfluenceTable);

            // A null list skips this group and leaves its copied base entries as they are.
            if (buildingInfluenceOverride != null)
            {
                for (int i = 0; i < buildingInfluenceOverride.Count; i++)
                {
                    // Points replace the base value or add a new key. For example, base {3: 10}
                    // with overrides (3, 5) and (7, 2) gives {3: 5, 7: 2}. If two overrides name
                    // the same type, the later entry wins.
                    if (this.buildingInfluenceTable.ContainsKey((int)buildingInfluenceOverride[i].BuildingType))
                    {
                        this.buildingInfluenceTable[(int)buildingInfluenceOverride[i].BuildingType] = buildingInfluenceOverride[i].Points;
                    }
                    else
                    {
                        // The key was just found missing, so this TryAdd always succeeds and acts
                        // as a plain Add.
                        this.buildingInfluenceTable.TryAdd((int)buildingInfluenceOverride[i].BuildingType, buildingInfluenceOverride[i].Points);
                    }

                    // An existing highlight key takes the override's flag even when it is false,
                    // so an override can switch off a base highlight. A missing key is added only
                    // when the flag is true, so this loop never adds a false entry.
                    if (this.buildingHighlightInfluenceTable.ContainsKey((int)buildingInfluenceOverride[i].BuildingType))
                    {
                        this.buildingHighlightInfluenceTable[(int)buildingInfluenceOverride[i].BuildingType] = buildingInfluenceOverride[i].Highlight;
                    }
                    else
                    {
                        if (buildingInfluenceOverride[i].Highlight)
                        {
                            this.buildingHighlightInfluenceTable.TryAdd((int)buildingInfluenceOverride[i].BuildingType, true);
                        }
                    }
                }
            }

            // Same rules as for buildings, keyed by the merged building type.
            if (mergedBuildingInfluenceOverride != null)
            {
                for (int i = 0; i < mergedBuildingInfluenceOverride.Count; i++)
                {
                    if (this.mergedBuildingInfluenceTable.ContainsKey((int)mergedBuildingInfluenceOverride[i].MergedBuildingType))
                    {
                        this.mergedBuildingInfluenceTable[(int)mergedBuildingInfluenceOverride[i].MergedBuildingType] = mergedBuildingInfluenceOverride[i].Points;
                    }
                    else
                    {
                        this.mergedBuildingInfluenceTable.TryAdd((int)mergedBuildingInfluenceOverride[i].MergedBuildingType, mergedBuildingInfluenceOverride[i].Points);
                    }

                    if (this.mergedBuildingHighlightInfluenceTable.ContainsKey((int)mergedBuildingInfluenceOverride[i].MergedBuildingType))
                    {
                        this.mergedBuildingHighlightInfluenceTable[(int)mergedBuildingInfluenceOverride[i].MergedBuildingType] = mergedBuildingInfluenceOverride[i].Highlight;
                    }
                    else
                    {
                        if (mergedBuildingInfluenceOverride[i].Highlight)
                        {
                            this.mergedBuildingHighlightInfluenceTable.TryAdd((int)mergedBuildingInfluenceOverride[i].MergedBuildingType, true);
                        }
                    }
                }
            }

            // Same rules, keyed by the map feature type.
            if (mapFeatureInfluenceOverride != null)
            {
                for (int i = 0; i < mapFeatureInfluenceOverride.Count; i++)
                {
                    if (this.featureInfluenceTable.ContainsKey((int)mapFeatureInfluenceOverride[i].FeatureType))
                    {
                        this.featureInfluenceTable[(int)mapFeatureInfluenceOverride[i].FeatureType] = mapFeatureInfluenceOverride[i].Points;
                    }
                    else
                    {
                        this.featureInfluenceTable.TryAdd((int)mapFeatureInfluenceOverride[i].FeatureType, mapFeatureInfluenceOverride[i].Points);
                    }

                    if (this.featureHighlightInfluenceTable.ContainsKey((int)mapFeatureInfluenceOverride[i].FeatureType))
                    {
                        this.featureHighlightInfluenceTable[(int)mapFeatureInfluenceOverride[i].FeatureType] = mapFeatureInfluenceOverride[i].Highlight;
                    }
                    else
                    {
                        if (mapFeatureInfluenceOverride[i].Highlight)
                        {
                            this.featureHighlightInfluenceTable.TryAdd((int)mapFeatureInfluenceOverride[i].FeatureType, true);
                        }
                    }
                }
            }

            // Same rules, keyed by the biome type.
            if (mapBiomeInfluenceOverride != null)
            {
                for (int i = 0; i < mapBiomeInfluenceOverride.Count; i++)
                {
                    if (this.biomeInfluenceTable.ContainsKey((int)mapBiomeInfluenceOverride[i].BiomeType))
                    {
                        this.biomeInfluenceTable[(int)mapBiomeInfluenceOverride[i].BiomeType] = mapBiomeInfluenceOverride[i].Points;
                    }
                    else
                    {
                        this.biomeInfluenceTable.TryAdd((int)mapBiomeInfluenceOverride[i].BiomeType, mapBiomeInfluenceOverride[i].Points);
                    }

                    if (this.biomeHighlightInfluenceTable.ContainsKey((int)mapBiomeInfluenceOverride[i].BiomeType))
                    {
                        this.biomeHighlightInfluenceTable[(int)mapBiomeInfluenceOverride[i].BiomeType] = mapBiomeInfluenceOverride[i].Highlight;
                    }
                    else
                    {
                        if (mapBiomeInfluenceOverride[i].Highlight)
                        {
                            this.biomeHighlightInfluenceTable.TryAdd((int)mapBiomeInfluenceOverride[i].BiomeType, true);
                        }
                    }
                }
            }
        }
    }
}
