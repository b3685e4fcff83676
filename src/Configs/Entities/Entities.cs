using System;
using System.Collections.Generic;
using TerraScape.Objectives;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    /// <summary>
    /// Asset with spawn, crowd and click settings, population amounts per quality level, the
    /// per-building entity overrides, and the global entities. When no override matches, lookups
    /// fall back to the humanoid or animal default.
    /// </summary>
    [CreateAssetMenu(fileName = "Entities", menuName = "TerraScape/Entities", order = 10)]
    public class Entities : ScriptableObject
    {
        [Header("Base Config")]
        [SerializeField]
        private float spawnCooldown = 0.5f;
        [SerializeField]
        [Range(0, 1)]
        [Tooltip("The chance that it is a random spawner node from the queue instead of the first one.")]
        private float randomSpawnPickChance = 0.5f;
        [SerializeField]
        private bool useMultithreading = true;
        
        [SerializeField]
        private int crowdMax = 6;
        [SerializeField]
        private float crowdMinRadius = 1.5f;
        [SerializeField]
        private float crowdMaxRadius = 3f;
        [SerializeField]
        public bool updateWhenNotVisible = true;

        [SerializeField]
        private LayerMask terrainMask = default;

        [Header("Entity Click")]
        [SerializeField]
        private bool canClickOnEntity = true;
        [SerializeField]
        private float entityAntiClickTime = 0.25f;
        [SerializeField]
        private float entityClickDistance = 4f;
        [SerializeField]
        private float entityClickChance = 0.5f;
        [SerializeField]
        private ClickAction[] defaultEntityClickActions;

        [Header("Settings")]
        [SerializeField]
        private AmountSetting[] amountSettings = default;


        [Header("Default Entity Data")]
        [SerializeField]
        [FormerlySerializedAs("defaultEntityConfigData")]
        private EntityConfigData defaultHumanoidConfigData = default;
        [SerializeField]
        private EntityConfigData defaultAnimalConfigData = default;
        

        [Header("Building Entity Overrides")]
        [SerializeField]
        private List<EntityBuildingConfigData> entityBuildingOverrides = new List<EntityBuildingConfigData>();
        [SerializeField]
        private List<EntityMergedBuildingConfigData> entityMergedBuildingOverrides = new List<EntityMergedBuildingConfigData>();

        /// <summary>
        /// These caches are keyed by the enum value cast to int. They are built from the override
        /// lists once and then reused as they are. Later edits to the lists only show up after
        /// CreateCache runs again.
        /// </summary>
        private Dictionary<int, EntityBuildingConfigData> entityBuildingConfigTable = null;
        private Dictionary<int, EntityMergedBuildingConfigData> entityMergedBuildingConfigTable = null;

        [Header("Custom Entities")]
        [SerializeField]
        private List<GlobalEntityData> globalEntities = new List<GlobalEntityData>();

        /// <summary>
        /// Cooldown before the next entity spawns.
        /// </summary>
        public float SpawnCooldown { get => spawnCooldown; }
        /// <summary>
        /// Chance that it picks a random spawn node from the queue instead of the first one.
        /// </summary>
        public float RandomSpawnPickChance { get => randomSpawnPickChance; }
        /// <summary>
        /// (Deprecated). Determines if the entity should use the unity job system and Burst compiler for certain calculations.
        /// </summary>
        public bool Multithreading { get => useMultithreading; }
        /// <summary>
        /// (Deprecated). Sets the maximum amount of entities in a crowd.
        /// </summary>
        public int CrowdMax { get => crowdMax; }
        /// <summary>
        /// LayerMask that determines which layers the entities should be positioned on.
        /// </summary>
        public LayerMask TerrainMask { get => terrainMask; }
        /// <summary>
        /// Determines if entities can be clicked on for an extra action. 
        /// </summary>
        public bool CanClickOnEntity { get => canClickOnEntity; }
        /// <summary>
        /// (Deprecated). Since its hard to differentiate between a potential map click and entity click,
        /// this acts as a cooldown to determine that the last mapclick was well enough away (in both distance and time),
        /// that its a new click and not correlated to a previous map click.
        /// </summary>
        public float EntityAntiClickTime { get => entityAntiClickTime; }
        /// <summary>
        /// Radius in which the entity can be clicked.
        /// </summary>
        public float EntityClickDistance { get => entityClickDistance; }
        /// <summary>
        /// (Deprecated). Sets the minimal distance to the crowd radius for either individual or crowd entities being spawned.
        /// </summary>
        public float CrowdMinRadius { get => crowdMinRadius; }
        /// <summary>
        /// (Deprecated). Sets the radius from a central click position to which the crowd entities can spawn onto.
        /// </summary>
        public float CrowdMaxRadius { get => crowdMaxRadius; }
        /// <summary>
        /// (Deprecated) Determines for all entities, if they should update their animations and movement
        /// even if they are not in the camera view.
        /// </summary>
        public bool UpdateWhenNotVisible { get => updateWhenNotVisible; }

        /// <summary>
        /// This getter only ever returns the humanoid default, never the animal one.
        /// </summary>
        public EntityConfigData GetDefaultConfigData { get => defaultHumanoidConfigData; }

        /// <summary>
        /// Creates the fast lookup tables that store the entity data for entity region and city-based entity data 
        /// for fast lookup from an IConfigurableEntityRegion or an IConfigurableCity.
        /// </summary>
        public void CreateCache()
        {
            // Both tables are rebuilt from scratch. Each type may appear only once in its override
            // list, because Dictionary.Add throws on a duplicate key.
            CreateEntityBuildingHashTable();
            CreateEntityMergedBuildingHashTable();
        }

        /// <summary>
        /// Returns all amount settings per quality level.
        /// </summary>
        /// <returns></returns>
        public AmountSetting[] GetAmountQualitySettings()
        {
            return amountSettings;
        }

        /// <summary>
        /// Searches for an amount for the densing of an entity region/city in a hex map
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public int GetAmountByQualityLevel(int level)
        {
            // The first setting with an equal level wins. If no level matches, the result is 0.
            // For example, with levels 1, 2 and 3, asking for level 4 gives 0.
            for (int index = 0; index < amountSettings.Length; index++)
            {
                if (amountSettings[index].IsQualityLevel(level))
                {
                    return amountSettings[index].Amount;
                }
            }

            return default;
        }

        #region Entity Data

        /// <summary>
        /// Attempts to get an EntityConfigData by the building type.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <param name="isAnimal"></param>
        /// <returns></returns>
        public EntityConfigData GetEntityConfigDataByID(int id, int type, bool isAnimal = false)
        {
            // Type 0 looks in the building table and type 1 in the merged building table. Any
            // other type goes straight to the defaults. The id must be the int value of the
            // matching enum.
            if (type == 0)
            {
                // The table is built lazily on the first lookup if CreateCache has not run yet.
                if (entityBuildingConfigTable == null)
                {
                    CreateEntityBuildingHashTable();
                }

                if (entityBuildingConfigTable.TryGetValue(id, out EntityBuildingConfigData entityBuildingConfigData))
                {
                    // An override whose list for the requested kind is empty falls through to the
                    // default, not to null. Each successful call draws a new random config.
                    if (entityBuildingConfigData.TryGetConfig(isAnimal, out EntityConfigData entityConfig))
                    {
                        return entityConfig;
                    }
                }
            }
            else if (type == 1)
            {
                if (entityMergedBuildingConfigTable == null)
                {
                    CreateEntityMergedBuildingHashTable();
                }

                if (entityMergedBuildingConfigTable.TryGetValue(id, out EntityMergedBuildingConfigData entityMergedBuildingConfigData))
                {
                    if (entityMergedBuildingConfigData.TryGetConfig(isAnimal, out EntityConfigData entityConfig))
                    {
                        return entityConfig;
                    }
                }
            }

            if (isAnimal)
            {
                return defaultAnimalConfigData;
            }

            return defaultHumanoidConfigData;
        }

        /// <summary>
        /// Assigns the values to the lookup table for entity building configs
        /// </summary>
        private void CreateEntityBuildingHashTable()
        {
            entityBuildingConfigTable = new Dictionary<int, EntityBuildingConfigData>();
            for (int index = 0; index < entityBuildingOverrides.Count; index++)
            {
                // The key is the BuildingType cast to int, which is the form
                // GetEntityConfigDataByID expects for its id.
                entityBuildingConfigTable.Add((int)entityBuildingOverrides[index].BuildingType, entityBuildingOverrides[index]);
            }
        }

        /// <summary>
        /// Assigns the values to the lookup table for entity merged building configs
        /// </summary>
        private void CreateEntityMergedBuildingHashTable()
        {
            entityMergedBuildingConfigTable = new Dictionary<int, EntityMergedBuildingConfigData>();
            for (int index = 0; index < entityMergedBuildingOverrides.Count; index++)
            {
                entityMergedBuildingConfigTable.Add((int)entityMergedBuildingOverrides[index].MergedBuildingType, entityMergedBuildingOverrides[index]);
            }
        }

        /// <summary>
        /// Searches for EntityConfigData based on the building type.
        /// If no data actually exists for the entire cell, it will fall back to the
        /// default EntityConfigData.
        /// </summary>
        /// <param name="buildingType"></param>
        /// <returns></returns>
        public EntityConfigData GetEntityDataByBuildingType(BuildingType buildingType, bool isAnimal = false)
        {
            // This scans the serialized list, not the cache. It needs no CreateCache and sees
            // inspector edits at once.
            for (int index = 0; index < entityBuildingOverrides.Count; index++)
            {
                if (entityBuildingOverrides[index].BuildingType == buildingType)
                {
                    if (entityBuildingOverrides[index].TryGetConfig(isAnimal, out EntityConfigData entityConfig))
                    {
                        return entityConfig;
                    }

                    // Only the first entry for a type is looked at. If that entry has nothing for
                    // the requested kind, later entries with the same type are skipped and the
                    // default is used.
                    break;
                }
            }

            if (isAnimal)
            {
                return defaultAnimalConfigData;
            }

            return defaultHumanoidConfigData;
        }

        /// <summary>
        /// Searches for EntityConfigData based on the merged building type.
        /// If no data actually exists for the entire cell, it will fall back to the
        /// default EntityConfigData.
        /// </summary>
        /// <param name="mergedBuildingType"></param>
        /// <returns></returns>
        public EntityConfigData GetEntityDataByMergedBuildingType(MergedBuildingType mergedBuildingType, bool isAnimal = false)
        {
            // Same rules as the building lookup: it scans the list directly, and only the first
            // matching entry counts.
            for (int index = 0; index < entityMergedBuildingOverrides.Count; index++)
            {
                if (entityMergedBuildingOverrides[index].MergedBuildingType == mergedBuildingType)
                {
                    if (entityMergedBuildingOverrides[index].TryGetConfig(isAnimal, out EntityConfigData entityConfig))
                    {
                        return entityConfig;
                    }

                    break;
                }
            }

            if (isAnimal)
            {
                return defaultAnimalConfigData;
            }

            return defaultHumanoidConfigData;
        }
        #endregion

        #region GlobalDat
        /// <summary>
        /// Searches for a Global Entity configuration by its id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public GlobalEntityData GetGlobalEntityByID(string id)
        {
            // The ID comparison is ordinal string equality.
            for (int index = 0; index < globalEntities.Count; index++)
            {
                if (globalEntities[index].ID == id)
                {
                    return globalEntities[index];
                }
            }

            // An unknown id returns the first global entity. With an empty list this indexing
            // throws ArgumentOutOfRangeException.
            return globalEntities[0];
        }

        /// <summary>
        /// Finds the index of the GlobalEntityData with the corresponding id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int FindGlobalEntityIndexByID(string id)
        {
            for (int index = 0; index < globalEntities.Count; index++)
            {
                if (globalEntities[index].ID == id)
                {
                    return index;
                }
            }

            // Not found returns 0. The caller cannot tell that from a real match at index 0.
            return default;
        }

        /// <summary>
        /// Gets the GlobalEntityData by index. If out of range, it returns the first GlobalEntityData.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public GlobalEntityData GetGlobalEntityByIndex(int index)
        {
            // A negative or too-large index falls back to element 0. That fallback needs at least
            // one global entity.
            if (index >= 0 && index < globalEntities.Count)
            {
                return globalEntities[index];
            }

            return globalEntities[0];
        }

        /// <summary>
        /// A List of all global entity configurations.
        /// </summary>
        /// <returns></returns>
        public List<GlobalEntityData> GetGlobalEntities()
        {
            // The live list is returned, not a copy, so changes by the caller change the asset's
            // data.
            return globalEntities;
        }
        #endregion

        public void PlayerRandomEntityClickAction(Vector3 pos)
        {
            // This plays only when Random.value (0 to 1) is at most entityClickChance. With a
            // chance of 0.5, roughly half of the clicks play an action.
            if (defaultEntityClickActions == null || defaultEntityClickActions.Length == 0 || UnityEngine.Random.value > entityClickChance)
            {
                return;
            }

            defaultEntityClickActions[Helper.RandomRange(0, defaultEntityClickActions.Length)].Play(pos);
        }

        /// <summary>
        /// Same chance roll as the overload above, but the actions come from the given config. If
        /// that config has no actions, the call does nothing.
        /// </summary>
        public void PlayerRandomEntityClickAction(EntityConfigData data, Vector3 pos)
        {
            if (UnityEngine.Random.value > entityClickChance)
            {
                return;
            }

            data.PlayClickAction(pos);
        }

        /// <summary>
        /// Unity calls OnValidate in the editor when the asset loads or a field changes in the
        /// inspector. Here it refreshes labels and fills in missing or duplicated global IDs.
        /// </summary>
        private void OnValidate()
        {
            //This version of setting the name is used to be only visual in the inspector. Avoid it if you can by implementing
            //a similar method only for inspector name assignment in code
            defaultAnimalConfigData.UpdateName();
            defaultHumanoidConfigData.UpdateName();
            SetGlobalEntities();

            for (int index = 0; index < entityBuildingOverrides.Count; index++)
            {
                entityBuildingOverrides[index].UpdateName();
            }

            for (int index = 0; index < entityMergedBuildingOverrides.Count; index++)
            {
                entityMergedBuildingOverrides[index].UpdateName();
            }
        }

        /// <summary>
        /// Creates Ids for all custom entity objectives.
        /// </summary>
        private void SetGlobalEntities()
        {
            for (int index = 0; index < globalEntities.Count; index++)
            {
                // An ID is regenerated when it is empty or equal to the entry just before it. That
                // covers duplicating a list element in the inspector, which inserts the copy right
                // after its source. Only duplicates that sit next to each other are detected.
                if (string.IsNullOrEmpty(globalEntities[index].ID) || (index > 0 && globalEntities[index - 1].ID == globalEntities[index].ID))
                {
                    // The identifier list is rebuilt on each call, so IDs assigned earlier in this
                    // loop are taken into account.
                    globalEntities[index].ID = GenerateID(string.Empty, GetUniqueIdentifiers(globalEntities));
                }

                globalEntities[index].UpdateName();
            }
        }

        /// <summary>
        /// Creates an ID if it does not exist already. Ensures that the ID is a unique value.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uniqueIdentifiers"></param>
        /// <returns></returns>
        private string GenerateID(string id, List<IUniqueIdentifier> uniqueIdentifiers)
        {
            // An empty or already used id is replaced with a new GUID string.
            if (string.IsNullOrEmpty(id) || IdExists(id, uniqueIdentifiers))
            {
                id = Guid.NewGuid().ToString();
                GenerateID(id, uniqueIdentifiers);
            }

            return id;
        }

        /// <summary>
        /// Function that checks if an ID is still available in a list of elements that have a unique identifier.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="uniqueIdentifiers"></param>
        /// <returns></returns>
        private bool IdExists(string id, List<IUniqueIdentifier> uniqueIdentifiers)
        {
            for (int index = 0; index < uniqueIdentifiers.Count; index++)
            {
                if (uniqueIdentifiers[index].ID == id)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Function that returns a list of IUniqueIdentifiers based on a list of T.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objects"></param>
        /// <returns></returns>
        private List<IUniqueIdentifier> GetUniqueIdentifiers<T>(List<T> objects)
        {
            List<IUniqueIdentifier> uniqueIdentifiers = new List<IUniqueIdentifier>();

            for (int index = 0; index < objects.Count; index++)
            {
                uniqueIdentifiers.Add(objects[index] as IUniqueIdentifier);
            }

            return uniqueIdentifiers;
        }

        #region Serialized Classes
        /// <summary>
        /// One population entry per quality level. Amount is the number of people or animals for a
        /// whole region. The name field is not read by the code shown here.
        /// </summary>
        [System.Serializable]
        public class AmountSetting
        {
            [SerializeField]
            private string name = string.Empty;

            [SerializeField]
            private int level = 1;

            [SerializeField]
            private int amount = 50;

            /// <summary>
            /// Amount of people/animals for the entire region.
            /// </summary>
            public int Amount { get => amount; }

            [SerializeField]
            private string locaID = string.Empty;

            /// <summary>
            /// Localization Id for the name of the population.
            /// </summary>
            public string LocaID { get => locaID; }

            /// <summary>
            /// The level must match exactly; there is no range or nearest-level matching.
            /// </summary>
            public bool IsQualityLevel(int level)
            {
                if (level == this.level)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
    }
}
