/*
 * Describes node data through two interfaces and two enums: a group exposes its child nodes and
 * the links between them, and each node carries an ID, a name, a meta type, a behavior type and a
 * local position.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    public interface INodeGroupData
    {
        List<NodeData> Children { get; set; }
        List<NodeLinkData> Links { get; set; }
    }

    public interface INodeData
    {
        int ID { get; set; }
        string Name { get; set; }
        MetaNodeType MetaType { get; set; }
        NodeBehaviorType BehaviorType { get; set; }
        Vector3 LocalPosition { get; set; }
    }

    public enum MetaNodeType
    {
        /// <summary>
        /// Zero is the value an unset field of this type holds, so an uninitialized node reads as
        /// NoneNotSupported rather than Local.
        /// </summary>
        NoneNotSupported = 0,
        Local = 1,
        GlobalNotSupported = 2,
    }

    public enum NodeBehaviorType
    {
        /// <summary>
        /// DoneInternal is the only negative member; path and spawn kinds use 0 to 9, and the
        /// animation kinds start at 21, leaving 10 to 20 unused.
        /// </summary>
        DoneInternal = -1,

        Target = 0,
        Spawn = 1,
        Despawn = 2,
        Empty1 = 3,

        PersistentCrowdPath = 4,
        PersistentPath = 5,

        OneTimeAnimalPath = 6,
        OneTimePath = 7,
        PointsCloud = 8,

        PersistentBuildingPath = 9,

        AnimationIdle = 21,
        AnimationWork1 = 22,
        AnimationWork2 = 23,
        AnimationWork3 = 24,
        AnimationSit = 25,
        AnimationDrink = 26,
        AnimationEat = 27
    }
}
