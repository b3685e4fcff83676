/*
 * Serializable node-path data: NodeConfiguration holds a list of NodeGroup paths, each group
 * carrying child NodeData, link entries and a validity flag. NodeConfigurationVariation ties such
 * a configuration to one prefab, and NodeConfigurations, specialised per building and
 * merged-building type, returns the variation whose prefab matches the one given. NodeData,
 * NodeGroup and NodeLinkData are structs, so reading one out of a list yields a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    #region Configs 
    [System.Serializable]
    public class NodeConfiguration
    {
        [SerializeField]
        private List<NodeGroup> paths = new List<NodeGroup>();

        public List<NodeGroup> Paths { get => paths; }
    }
    #endregion

    #region Configs Variation
    /// <summary>
    /// Adds the prefab that GetNodeConfigurationVariation matches against.
    /// </summary>
    [System.Serializable]
    public class NodeConfigurationVariation : NodeConfiguration
    {
        [SerializeField]
        private GameObject prefab = null;

        public GameObject Prefab { get => prefab; }
    }
    #endregion

    #region Configs With Variation
    [System.Serializable]
    public class NodeConfigurations
    {
        [SerializeField]
        private string name = string.Empty;

        [SerializeField]
        private List<NodeConfigurationVariation> nodeConfigurationVariations = new List<NodeConfigurationVariation>();

        /// <summary>
        /// Uses Unity's == on objects, so it matches the exact prefab reference; passing null
        /// matches the first variation whose prefab is unset or destroyed, and null is returned
        /// when nothing matches.
        /// </summary>
        public NodeConfigurationVariation GetNodeConfigurationVariation(GameObject prefabVariation)
        {
            for (int index = 0; index < nodeConfigurationVariations.Count; index++)
            {
                if (nodeConfigurationVariations[index].Prefab == prefabVariation)
                {
                    return nodeConfigurationVariations[index];
                }
            }

            return null;
        }
    }

    [System.Serializable]
    public class BuildingNodes : NodeConfigurations
    {
        [SerializeField]
        private BuildingType buildingType = default;

        public BuildingType BuildingType { get => buildingType; }
    }

    [System.Serializable]
    public class MergedBuildingNodes : NodeConfigurations
    {
        [SerializeField]
        private MergedBuildingType mergedBuildingType = default;

        public MergedBuildingType MergedBuildingType { get => mergedBuildingType; }
    }
    #endregion

    #region Node
    /// <summary>
    /// Because this is a struct, setting ID or another property on an element read from a
    /// List&lt;NodeData&gt; changes only the copy, so write it back with list[i] = value.
    /// </summary>
    [System.Serializable]
    public struct NodeData : INodeData
    {
        [SerializeField]
        private int id;
        [SerializeField]
        private string name;
        [SerializeField]
        private Vector3 localPosition;
        [SerializeField]
        private MetaNodeType metaType;
        [SerializeField]
        private NodeBehaviorType behaviorType;

        public int ID { get => id; set => id = value; }

        public string Name { get => name; set => name = value; }

        public Vector3 LocalPosition { get => localPosition; set => localPosition = value; }

        public MetaNodeType MetaType { get => metaType; set => metaType = value; }

        public NodeBehaviorType BehaviorType { get => behaviorType; set => behaviorType = value; }
    }

    /// <summary>
    /// Also a struct, but Children and Links are list references shared by every copy, so editing
    /// those lists affects all copies while setting a property such as IsValid does not.
    /// </summary>
    [System.Serializable]
    public struct NodeGroup : INodeData, INodeGroupData
    {
        [SerializeField]
        private bool show;
        [SerializeField]
        private int id;
        [SerializeField]
        private string name;
        [SerializeField]
        private Vector3 localPosition;

        [SerializeField]
        private MetaNodeType metaType;
        [SerializeField]
        private NodeBehaviorType behaviorType;

        /// <summary>
        /// default(NodeGroup) leaves this list and links null, so check for null before iterating a
        /// group built in code.
        /// </summary>
        [SerializeField]
        private List<NodeData> children;

        [SerializeField]
        private List<NodeLinkData> links;

        [SerializeField]
        private bool isValid;

        public int ID { get => id; set => id = value; }

        public string Name { get => name; set => name = value; }

        public Vector3 LocalPosition { get => localPosition; set => localPosition = value; }

        public bool Show { get => show; set => show = value; }

        public List<NodeData> Children { get => children; set => children = value; }

        public List<NodeLinkData> Links { get => links; set => links = value; }

        public MetaNodeType MetaType { get => metaType; set => metaType = value; }
        public NodeBehaviorType BehaviorType { get => behaviorType; set => behaviorType = value; }

        public bool IsValid { get => isValid; set => isValid = value; }
    }

    /// <summary>
    /// Pairs an id with a list of further ids; like the other structs it is copied on read from a
    /// list, while LinkIds stays shared between copies.
    /// </summary>
    [System.Serializable]
    public struct NodeLinkData
    {
        [SerializeField]
        private int id;
        [SerializeField]
        private List<int> linkIds;

        public int ID { get => id; set => id = value; }

        public List<int> LinkIds { get => linkIds; set => linkIds = value; }
    }
    #endregion
}
