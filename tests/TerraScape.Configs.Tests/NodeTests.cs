/*
 * Loads a Nodes config with one building entry carrying two prefab variations and one
 * merged-building entry. It checks node-configuration lookup by type plus prefab, the reuse of
 * released node IDs, and how the path colour is read from a two-key gradient.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Nodes.
    public class NodeTests
    {
        private readonly GameObject hut = new GameObject("Hut");
        private readonly GameObject camp = new GameObject("Camp");

        /// <summary>
        /// idCounter 5 is the first fresh ID handed out. The camp variation has no paths key, and
        /// the tests expect an empty Paths list from it.
        /// </summary>
        private Nodes Load()
        {
            return Host.Load<Nodes>($$"""
            {
              "idCounter": 5,
              "pathGradient": { "colorKeys": [ { "color": { "r": 1, "g": 0, "b": 0, "a": 1 }, "time": 0 }, { "color": { "r": 0, "g": 1, "b": 0, "a": 1 }, "time": 1 } ] },
              "buildings": [
                {
                  "buildingType": 11,
                  "nodeConfigurationVariations": [
                    { "prefab": {{Host.Ref(camp)}} },
                    { "prefab": {{Host.Ref(hut)}}, "paths": [ { "id": 1, "name": "To the forest", "behaviorType": 5, "children": [ { "id": 2, "localPosition": { "x": 1, "y": 0, "z": 2 } } ] } ] }
                  ]
                }
              ],
              "mergedBuildings": [ { "mergedBuildingType": 11, "nodeConfigurationVariations": [ { "prefab": {{Host.Ref(camp)}}, "paths": [ { "name": "Around" } ] } ] } ]
            }
            """);
        }

        [Fact]
        public void NodeConfigurationsByTypeAndPrefab()
        {
            Nodes nodes = Load();

            // The lookup matches the exact prefab instance. An unknown prefab gives null even
            // though the building type exists. A type with no entry gives null from
            // GetNodesByType.
            NodeConfiguration hutNodes = nodes.GetNodeConfigurationByType(BuildingType.Lumberjack, hut);
            NodeGroup path = hutNodes.Paths.Single();
            Assert.Equal("To the forest", path.Name);
            Assert.Equal(NodeBehaviorType.PersistentPath, path.BehaviorType);
            Assert.Equal(new Vector3(1f, 0f, 2f), path.Children.Single().LocalPosition);
            Assert.Empty(nodes.GetNodeConfigurationByType(BuildingType.Lumberjack, camp).Paths);
            Assert.Null(nodes.GetNodeConfigurationByType(BuildingType.Lumberjack, new GameObject("Tower")));
            Assert.Equal("Around", nodes.GetNodeConfigurationByType(MergedBuildingType.ForestSettlement, camp).Paths.Single().Name);
            Assert.Null(nodes.GetNodesByType(BuildingType.Well));
            Assert.Null(nodes.GetNodesByType(MergedBuildingType.Citadel));
        }

        /// <summary>
        /// The counter hands out 5 and then 6. Released IDs come back in release order, 5 and then
        /// 2, before the counter resumes at 7, so releasing never rewinds the counter.
        /// </summary>
        [Fact]
        public void ReleasedIdsAreHandedOutAgainFirst()
        {
            Nodes nodes = Load();

            Assert.Equal(5, nodes.GetNodeId());
            Assert.Equal(6, nodes.GetNodeId());
            nodes.ReleaseNodeId(5);
            nodes.ReleaseNodeId(2);
            Assert.Equal(5, nodes.GetNodeId());
            Assert.Equal(2, nodes.GetNodeId());
            Assert.Equal(7, nodes.GetNodeId());
        }

        /// <summary>
        /// The gradient runs from red at 0 to green at 1. At 0.5 it blends to (0.5, 0.5, 0, 1). A
        /// time of 2, past the last key, clamps to green.
        /// </summary>
        [Fact]
        public void PathColourComesFromTheGradient()
        {
            Nodes nodes = Load();

            Assert.Equal(new Color(0.5f, 0.5f, 0f, 1f), nodes.GetPathColor(0.5f));
            Assert.Equal(new Color(0f, 1f, 0f, 1f), nodes.GetPathColor(2f));
        }
    }
}
