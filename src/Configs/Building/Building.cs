/*
 * Holds one building's serialized config and flattens its influence lists into lookup tables.
 * CreateInfluenceTables rebuilds eight dictionaries keyed by the int value of a building, merged
 * building, map feature or biome enum, four holding points and four holding highlight flags, and
 * then hands all eight to each legendary building. Base and recycle points are not stored here but
 * looked up by building value in the global Configurations._configs. OnValidate keeps each prefab
 * entry's ID filled and keeps the last ID different from the one before it.
 */
using System;
using System.Collections.Generic;
using TerraScape.Objectives;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class Building
    {
        [Header("Building")]
        [SerializeField]
        private string buildingName = "";
        [SerializeField]
        private BuildingType buildingType;
        [SerializeField]
        private DeckType mainBuildingInDeck;
        [SerializeField]
        private Sprite image;
        [SerializeField]
        private List<WeightedPrefab> prefabs = new();

        [Header("Balancing")]
        [SerializeField]
        private BuildingValue buildingValue;
        [SerializeField]
        private int range;
        [SerializeField]
        private GroundType groundType;
        [SerializeField]
        private bool availableInSandbox;

        [Header("Influences")]
        [SerializeField]
        private List<BuildingInfluence> buildingInfluences = new();
        [SerializeField]
        private List<MergedBuildingInfluence> mergedBuildingInfluences = new();
        [SerializeField]
        private List<MapFeatureInfluence> mapFeatureInfluences = new();
        [SerializeField]
        private List<MapBiomeInfluence> mapBiomeInfluences = new();

        [Header("Legendaries")]
        [SerializeField]
        private List<LegendaryBuilding> legendaryBuildings = new();

        /// <summary>
        /// Keyed by the influencing enum value cast to int, with points as values. The initializers
        /// leave them empty, not null, until CreateInfluenceTables replaces them.
        /// </summary>
        public Dictionary<int, int> buildingInfluenceTable = new();
        public Dictionary<int, int> mergedBuildingInfluenceTable = new();
        public Dictionary<int, int> featureInfluenceTable = new();
        public Dictionary<int, int> biomeInfluenceTable = new();

        /// <summary>
        /// These hold only true entries, so a missing key means no highlight, and the dictionary
        /// indexer throws for such a key.
        /// </summary>
        public Dictionary<int, bool> buildingHighlightInfluenceTable = new();
        public Dictionary<int, bool> mergedBuildingHighlightInfluenceTable = new();
        public Dictionary<int, bool> featureHighlightInfluenceTable = new();
        public Dictionary<int, bool> biomeHighlightInfluenceTable = new();

        public string BuildingName => buildingName;
        public BuildingType BuildingType => buildingType;
        public DeckType MainBuildingInDeck => mainBuildingInDeck;
        public Sprite Image => image;
        public List<WeightedPrefab> WeightedPrefabs => prefabs;
        public BuildingValue BuildingValue => buildingValue;
        public int Range => range;
        public GroundType GroundType => groundType;
        public bool AvailableInSandbox => availableInSandbox;
        /// <summary>
        /// Both point properties are looked up by buildingValue on every read through the static
        /// Configurations._configs, so it and its buildings must be set before the first read.
        /// </summary>
        public int BasePoints => Configurations._configs.buildings.GetPointsByBuildingValue(buildingValue);
        public int QualityRecyclePoints => Configurations._configs.buildings.GetRecyclePointsByBuildingValue(buildingValue);

        /// <summary>
        /// Unity's inspector fills a newly added list element with a copy of the last one. So an
        /// end entry whose ID equals its predecessor's is treated as new and gets a fresh GUID, as
        /// does any entry whose ID is null or empty.
        /// </summary>
        public void OnValidate()
        {
            for (int i = 0; i < prefabs.Count; i++)
            {
                // The Count >= 2 test keeps i - 1 from being -1 when there is a single entry.
                // Example: IDs a, b, b give the third entry a new GUID, while a, a, b change
                // nothing, since only the last pair is compared.
                if (string.IsNullOrEmpty(prefabs[i].ID) || prefabs.Count >= 2 && i == prefabs.Count - 1 && prefabs[i].ID == prefabs[i - 1].ID)
                {
                    // The list indexer returns a copy of the struct, so SetID changes only that
                    // copy and its result has to be written back.
                    prefabs[i] = prefabs[i].SetID();
                }
            }
        }

        /// <summary>
        /// Base lists are written first, in the order building, merged building, feature, biome.
        /// Legendary buildings then receive the filled tables, in list order.
        /// </summary>
        public void CreateInfluenceTables()
        {
            // These are fresh dictionaries rather than cleared ones, so keys from an earlier run
            // are gone, and a caller still holding an old table keeps its old contents.
            buildingInfluenceTable = new Dictionary<int, int>();
            mergedBuildingInfluenceTable = new Dictionary<int, int>();
            featureInfluenceTable = new Dictionary<int, int>();
            biomeInfluenceTable = new Dictionary<int, int>();
            buildingHighlightInfluenceTable = new Dictionary<int, bool>();
            mergedBuildingHighlightInfluenceTable = new Dictionary<int, bool>();
            featureHighlightInfluenceTable = new Dictionary<int, bool>();
            biomeHighlightInfluenceTable = new Dictionary<int, bool>();

            foreach (BuildingInfluence influence in buildingInfluences)
            {
                AddInfluence(buildingInfluenceTable, buildingHighlightInfluenceTable, (int)influence.BuildingType, influence.Points, influence.Highlight);
            }
            foreach (MergedBuildingInfluence influence in mergedBuildingInfluences)
            {
                AddInfluence(mergedBuildingInfluenceTable, mergedBuildingHighlightInfluenceTable, (int)influence.MergedBuildingType, influence.Points, influence.Highlight);
            }
            foreach (MapFeatureInfluence influence in mapFeatureInfluences)
            {
                AddInfluence(featureInfluenceTable, featureHighlightInfluenceTable, (int)influence.FeatureType, influence.Points, influence.Highlight);
            }
            foreach (MapBiomeInfluence influence in mapBiomeInfluences)
            {
                AddInfluence(biomeInfluenceTable, biomeHighlightInfluenceTable, (int)influence.BiomeType, influence.Points, influence.Highlight);
            }

            foreach (LegendaryBuilding legendaryBuilding in legendaryBuildings)
            {
                legendaryBuilding.CreateInfluenceTables(buildingInfluenceTable, mergedBuildingInfluenceTable, featureInfluenceTable, biomeInfluenceTable,
                    buildingHighlightInfluenceTable, mergedBuildingHighlightInfluenceTable, featureHighlightInfluenceTable, biomeHighlightInfluenceTable);
            }
        }

        /// <summary>
        /// For a repeated key the last points win, but a highlight is only ever set, never cleared.
        /// For example, entries (5, true) then (2, false) for key 3 leave points 2 and highlight
        /// true.
        /// </summary>
        private static void AddInfluence(Dictionary<int, int> pointsTable, Dictionary<int, bool> highlightTable, int key, int points, bool highlight)
        {
            pointsTable[key] = points;
            if (highlight)
            {
                highlightTable[key] = true;
            }
        }

        /// <summary>
        /// Linear search: the first legendary building of that type is returned, and null when none
        /// matches.
        /// </summary>
        public LegendaryBuilding GetLegendaryBuildingByType(LegendaryBuildingType type)
        {
            for (int i = 0; i < legendaryBuildings.Count; i++)
            {
                if (legendaryBuildings[i].LegendaryBuildingType == type)
                {
                    return legendaryBuildings[i];
                }
            }
            return null;
        }

        [Serializable]
        public struct WeightedPrefab
        {
            [SerializeField]
            public string prefabName;
            [SerializeField]
            public BuildingVariant buildingVariant;
            [SerializeField, MyBox.ReadOnly]
            private string id;
            [SerializeField]
            private ObjectiveUnlockID unlockID;

            public string ID => id;

            /// <summary>
            /// Needs unlockID to be set. Unity's serializer fills fields of [Serializable] classes,
            /// but a WeightedPrefab built with default has it null, and then this getter throws.
            /// </summary>
            public string UnlockID => unlockID.ID;

            /// <summary>
            /// Gives this instance a new random GUID string and returns a copy of itself carrying
            /// that ID.
            /// </summary>
            public WeightedPrefab SetID()
            {
                id = Guid.NewGuid().ToString();
                return this;
            }
        }

        /// <summary>
        /// This class and the three below are plain serialized rows; CreateInfluenceTables turns
        /// each one into entries in its points and highlight tables.
        /// </summary>
        [Serializable]
        public class BuildingInfluence
        {
            [SerializeField]
            private BuildingType buildingType;
            [SerializeField]
            private int points;
            [SerializeField]
            private bool highlight;

            public BuildingType BuildingType => buildingType;
            public int Points => points;
            public bool Highlight => highlight;
        }

        [Serializable]
        public class MergedBuildingInfluence
        {
            [SerializeField]
            private MergedBuildingType mergedBuildingType;
            [SerializeField]
            private int points;
            [SerializeField]
            private bool highlight;

            public MergedBuildingType MergedBuildingType => mergedBuildingType;
            public int Points => points;
            public bool Highlight => highlight;
        }

        [Serializable]
        public class MapFeatureInfluence
        {
            [SerializeField]
            private HexCellFeature featureType;
            [SerializeField]
            private int points;
            [SerializeField]
            private bool highlight;

            public HexCellFeature FeatureType => featureType;
            public int Points => points;
            public bool Highlight => highlight;
        }

        [Serializable]
        public class MapBiomeInfluence
        {
            [SerializeField]
            private HexCellBiome biomeType;
            [SerializeField]
            private int points;
            [SerializeField]
            private bool highlight;

            public HexCellBiome BiomeType => biomeType;
            public int Points => points;
            public bool Highlight => highlight;
        }

        [Serializable]
        public struct SpecialEventPrefabOverride
        {
            public SeasonalEventType seasonalEventType;
            public GameObject prefab;
        }
    }
}
