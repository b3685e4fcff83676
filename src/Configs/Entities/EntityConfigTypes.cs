/*
 * Serializable entity configuration types that Entities stores and queries. EntityConfigData
 * describes one spawnable entity variant, EntityAnimationData maps a node behavior to animator
 * values, and the building, merged-building and feature classes group variants under a type key.
 * Entities finds a building or merged-building entry by type and calls its TryGetConfig, which
 * draws a random humanoid or animal variant or returns false so Entities falls back to its own
 * defaults. UpdateName calls run from Entities.OnValidate down through each nested list to refresh
 * inspector labels, and GlobalEntityData adds a settable ID that Entities.SetGlobalEntities fills
 * with a Guid string.
 */
using MyBox;
using System;
using System.Collections.Generic;
using System.Linq;
using TerraScape.Objectives;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    #region Base Configs
    /// <summary>
    /// One entity variant with its prefab, per-behavior animations, movement and rotation values
    /// and optional click actions; Entities uses it directly as its default humanoid and animal
    /// data, and the override classes below hold lists of it.
    /// </summary>
    [System.Serializable]
    public class EntityConfigData
    {
        /// <summary>
        /// Unity's inspector titles list elements with their first serialized string field, so
        /// UpdateName writes the prefab name here to label each entry.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        public string name = string.Empty;

        [SerializeField]
        private GameObject entityPrefab = default;
        [SerializeField]
        private List<EntityAnimationData> animations = default;

        /// <summary>
        /// Min and max of a speed range that MoveSpeed passes to Helper.RandomRange; each read of
        /// MoveSpeed calls it again, so a caller wanting one stable speed per entity should read it
        /// once and keep the value.
        /// </summary>
        [SerializeField]
        private Vector2 moveSpeed = Vector2.one;
        [SerializeField]
        private float rotationSpeed = 3f;
        [SerializeField]
        private string animationSpeedTrigger = "animationSpeed";

        /// <summary>
        /// Per-variant click actions; Entities.PlayerRandomEntityClickAction(data, pos) rolls its
        /// click chance first and only then calls PlayClickAction.
        /// </summary>
        [SerializeField]
        private List<ClickAction> entityClickActions = new List<ClickAction>();

        public GameObject GetPrefab { get => entityPrefab; }
        /// <summary>
        /// Speed at which the entity moves with a units/seconds pace.
        /// </summary>
        public float MoveSpeed { get => Helper.RandomRange(moveSpeed.x, moveSpeed.y); }
        /// <summary>
        /// Speed at which the entity rotates for a specific direction.
        /// </summary>
        public float RotationSpeed { get => rotationSpeed; }
        /// <summary>
        /// Animator string to determine which parameter on the mecanim animator should change the mesh deformation of
        /// animations for max moving speed
        /// </summary>
        public string AnimationSpeedTrigger { get => animationSpeedTrigger; }

        /// <summary>
        /// Linear search that returns the first animation whose BehaviorType matches, so with
        /// duplicate behavior types the later entries are never reached.
        /// </summary>
        public EntityAnimationData GetEntityAnimationData(NodeBehaviorType behaviorType)
        {
            for (int index = 0; index < animations.Count; index++)
            {
                if (animations[index].BehaviorType == behaviorType)
                {
                    return animations[index];
                }
            }

            // No animation is configured for this behavior, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Plays a random entity click action.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public bool PlayClickAction(Vector3 pos)
        {
            // A null or empty list plays nothing and returns false.
            if (entityClickActions == null || entityClickActions.Count == 0)
            {
                return false;
            }

            // Picks one action with an index from Helper.RandomRange over 0 and the list count,
            // then plays it at pos.
            entityClickActions[Helper.RandomRange(0, entityClickActions.Count)].Play(pos);
            return true;
        }

        /// <summary>
        /// Assigns the animation data name for demonstration in the inspector.
        /// </summary>
        public virtual void UpdateName()
        {
            // A missing prefab labels the entry "EMPTY"; Unity's overloaded != also treats a
            // destroyed prefab as missing.
            this.name = GetPrefab != null ? GetPrefab.name : "EMPTY";

            for (int index = 0; index < animations.Count; index++)
            {
                animations[index].UpdateName();
            }
        }
    }

    /// <summary>
    /// Binds one NodeBehaviorType to animator trigger and state names plus a duration range;
    /// EntityConfigData.GetEntityAnimationData selects an entry of this type by its behavior type.
    /// </summary>
    [System.Serializable]
    public class EntityAnimationData
    {
        [HideInInspector]
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private NodeBehaviorType behaviorType = default;
        [SerializeField]
        private string trigger = default;
        [SerializeField]
        private string stateName = default;

        /// <summary>
        /// Randomizable time range that randomizes the visual input for this as part of an entity action.
        /// </summary>
        [SerializeField]
        private Vector2 duration;

        /// <summary>
        /// Animator trigger id for invoking a new animation/transition.
        /// </summary>
        public string Trigger { get => trigger; }
        /// <summary>
        /// Animator state name for blending from one motion to the next.
        /// </summary>
        public string StateName { get => stateName; }
        /// <summary>
        /// Duration the entity will stay in the behavior action before transitioning to a new node.
        /// </summary>
        public float Duration { get => Helper.RandomRange(duration.x, duration.y); }
        /// <summary>
        /// NodeBehaviorType
        /// </summary>
        public NodeBehaviorType BehaviorType { get => behaviorType; }

        public void UpdateName()
        {
            // Combining behavior and state name lets entries in a long animations list be told
            // apart in the inspector.
            name = BehaviorType.ToString() + " | State: " + stateName;
        }
    }
    #endregion

    #region Building Configs
    /// <summary>
    /// Override for one BuildingType with separate humanoid and animal variant lists; Entities both
    /// caches it under the int value of BuildingType and scans the list directly by type.
    /// </summary>
    [System.Serializable]    
    public class EntityBuildingConfigData
    {
        [HideInInspector]
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private BuildingType buildingType = default;

        /// <summary>
        /// Data serialized under the field name entities loads into this list.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("entities")]
        private List<EntityConfigData> humanoids = new List<EntityConfigData>();
        [SerializeField]
        private List<EntityConfigData> animals = new List<EntityConfigData>();

        public BuildingType BuildingType { get => buildingType; }
        public List<EntityConfigData> Humanoids { get => humanoids; }
        public List<EntityConfigData> Animals { get => animals; }

        /// <summary>
        /// Guards for the random getters below, which index into their list and need at least one
        /// element.
        /// </summary>
        public bool HasAnimals { get => animals.Count > 0; }
        public bool HasHumanoids { get => humanoids.Count > 0; }

        /// <summary>
        /// Call only when HasHumanoids is true, as TryGetConfig does; the index comes from
        /// Helper.RandomRange over 0 and the count.
        /// </summary>
        public EntityConfigData GetRandomHumanoidConfigData()
        {
            return humanoids[Helper.RandomRange(0, humanoids.Count)];
        }

        public EntityConfigData GetRandomAnimalConfigData()
        {
            return animals[Helper.RandomRange(0, animals.Count)];
        }

        public void UpdateName()
        {
            this.name = this.BuildingType.ToString();

            for (int index = 0; index < humanoids.Count; index++)
            {
                humanoids[index].UpdateName();
            }

            for (int index = 0; index < animals.Count; index++)
            {
                animals[index].UpdateName();
            }
        }

        /// <summary>
        /// Only the list chosen by isAnimal is consulted; for example, isAnimal true with an empty
        /// animals list returns false and null even when humanoids exist, so Entities substitutes
        /// its default animal data rather than a humanoid.
        /// </summary>
        public bool TryGetConfig(bool isAnimal, out EntityConfigData config)
        {
            if (isAnimal == false && HasHumanoids)
            {
                config = GetRandomHumanoidConfigData();
                return true;
            }
            else if (isAnimal && HasAnimals)
            {
                config = GetRandomAnimalConfigData();
                return true;
            }

            config = null;
            return false;
        }
    }
    #endregion

    #region Feature Configs
    /// <summary>
    /// Groups variants under a HexCellFeature in one list with no humanoid or animal split and no
    /// TryGetConfig, so callers must make sure Entities is non-empty before calling
    /// GetRandomEntityConfigData.
    /// </summary>
    [System.Serializable]
    public class EntityFeatureConfigData
    {
        [HideInInspector]
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private HexCellFeature featureType = default;

        [SerializeField]
        private List<EntityConfigData> entities = new List<EntityConfigData>();

        public HexCellFeature FeatureType { get => featureType; }

        public List<EntityConfigData> Entities { get => entities; }

        public EntityConfigData GetRandomEntityConfigData()
        {
            return entities[Helper.RandomRange(0, entities.Count)];
        }

        public void UpdateName()
        {
            this.name = featureType.ToString();

            for (int index = 0; index < entities.Count; index++)
            {
                entities[index].UpdateName();
            }
        }
    }
    #endregion

    #region MergedBuildingConfigs
    /// <summary>
    /// Same shape and selection rules as EntityBuildingConfigData but keyed by MergedBuildingType;
    /// Entities caches it in a separate table and reaches it with type 1 in
    /// GetEntityConfigDataByID.
    /// </summary>
    [System.Serializable]
    public class EntityMergedBuildingConfigData
    {
        [HideInInspector]
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private MergedBuildingType mergedBuildingType = default;

        [SerializeField]
        [FormerlySerializedAs("entities")]
        private List<EntityConfigData> humanoids = new List<EntityConfigData>();
        [SerializeField]
        private List<EntityConfigData> animals = new List<EntityConfigData>();

        public MergedBuildingType MergedBuildingType { get => mergedBuildingType; }
        public List<EntityConfigData> Humanoids { get => humanoids; }
        public List<EntityConfigData> Animals { get => animals; }

        public bool HasAnimals { get => animals.Count > 0; }
        public bool HasHumanoids { get => humanoids.Count > 0; }

        public EntityConfigData GetRandomHumanoidConfigData()
        {
            return humanoids[Helper.RandomRange(0, humanoids.Count)];
        }

        public EntityConfigData GetRandomAnimalConfigData()
        {
            return animals[Helper.RandomRange(0, animals.Count)];
        }

        public void UpdateName()
        {
            this.name = this.mergedBuildingType.ToString();

            for (int index = 0; index < humanoids.Count; index++)
            {
                humanoids[index].UpdateName();
            }

            for (int index = 0; index < animals.Count; index++)
            {
                animals[index].UpdateName();
            }
        }

        /// <summary>
        /// As in the building version, false tells Entities to fall back to its default humanoid or
        /// animal data.
        /// </summary>
        public bool TryGetConfig(bool isAnimal, out EntityConfigData config)
        {
            if (isAnimal == false && HasHumanoids)
            {
                config = GetRandomHumanoidConfigData();
                return true;
            }
            else if (isAnimal && HasAnimals)
            {
                config = GetRandomAnimalConfigData();
                return true;
            }

            config = null;
            return false;
        }
    }
    #endregion

    #region Global
    /// <summary>
    /// Entity variant addressable by a string ID; Entities finds it by ID or index and casts it to
    /// IUniqueIdentifier when checking whether an ID is already taken.
    /// </summary>
    [System.Serializable]
    public class GlobalEntityData : EntityConfigData, IUniqueIdentifier
    {
        /// <summary>
        /// MyBox's ReadOnly shows the ID in the inspector without letting it be edited there; code
        /// sets it through the ID setter.
        /// </summary>
        [ReadOnly]
        [SerializeField]
        private string id = string.Empty;

        public string ID
        {
            get => id;
            // Written by Entities.SetGlobalEntities when the ID is empty or equals the previous
            // entry's ID.
            set
            {
                id = value;
            }
        }
    }
    #endregion
}
