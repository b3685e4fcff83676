/*
 * Holds the editor settings for placing building nodes: gizmo scale, display toggles, a gradient
 * for colouring paths, rebindable shortcut keys, and the node data for each building and merged
 * building type. Node ids come from a persistent counter, and ids handed back through
 * ReleaseNodeId are reused before new ones are minted. A node configuration is found in two steps:
 * GetNodesByType scans its list for the type, then that entry resolves the prefab variation.
 */
using System.Collections.Generic;
using MyBox;
using TerraScape.Audio;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Nodes", menuName = "TerraScape/Nodes", order = 11)]
    public class Nodes : ScriptableObject
    {
        [SerializeField] private float gizmoScale = 1;
        [SerializeField] private bool showGroupNodes = true;
        [SerializeField] private bool debugMode = true;
        [SerializeField] Gradient pathGradient = new Gradient();
        /// <summary>
        /// Next id that has never been handed out. It is serialized with the asset, so numbering
        /// carries on across editor sessions instead of restarting at zero.
        /// </summary>
        [SerializeField,ReadOnly] private int idCounter;
        /// <summary>
        /// Ids returned through ReleaseNodeId, waiting to be reused by GetNodeId ahead of new ones.
        /// </summary>
        [SerializeField,HideInInspector] List<int> releasedIds = new List<int>();
        [SerializeField] private List<BuildingNodes> buildings = new List<BuildingNodes>();
        [SerializeField] private List<MergedBuildingNodes> mergedBuildings = new List<MergedBuildingNodes>();

        [Header("Editor Shortcuts")] 
        [SerializeField] private KeyCode addNode = KeyCode.R;
        [SerializeField] private KeyCode removeNode = KeyCode.B;
        [SerializeField] private KeyCode insertNode = KeyCode.T;
        [SerializeField] private KeyCode changeSubMode = KeyCode.F;
        
        public float GizmoScale { get => gizmoScale; set => gizmoScale = value; }
        public bool ShowGroupNodes { get => showGroupNodes; set => showGroupNodes = value; }
        public bool DebugMode { get => debugMode; set => debugMode = value; }
        public KeyCode AddNodeKeyCode => addNode;
        public KeyCode RemoveNodeKeyCode => removeNode;
        public KeyCode InsertNodeKeyCode => insertNode;
        public KeyCode ChangeSubMode => changeSubMode;

    
        public Color GetPathColor(float percentage)
        {
            return pathGradient.Evaluate(percentage);   
        }

        /// <summary>
        /// Reuses released ids first-in, first-out before growing the counter. Example: with
        /// idCounter 5 and releasedIds [2, 7], successive calls give 2, then 7, then 5, then 6,
        /// leaving idCounter at 7.
        /// </summary>
        public int GetNodeId()
        {
            if (releasedIds.Count > 0)
            {
                int id = releasedIds[0];
                releasedIds.RemoveAt(0);
                return id;
            }
            
            return idCounter++;
        }
        
        public void ReleaseNodeId(int id)
        {
            releasedIds.Add(id);
        }

        /// <summary>
        /// Linear scan in which the first entry with a matching type wins; null comes back when no
        /// entry has the type. The merged-building overload below works the same way.
        /// </summary>
        public BuildingNodes GetNodesByType(BuildingType buildingType)
        {
            for (int i = 0; i < buildings.Count; i++)
            {
                if (buildings[i].BuildingType == buildingType)
                {
                    return buildings[i];
                }
            }

            return null;
        }

        public MergedBuildingNodes GetNodesByType(MergedBuildingType mergedBuildingType)
        {
            for (int i = 0; i < mergedBuildings.Count; i++)
            {
                if (mergedBuildings[i].MergedBuildingType == mergedBuildingType)
                {
                    return mergedBuildings[i];
                }
            }

            return null;
        }
        
        /// <summary>
        /// The type must have an entry in buildings, since the result of GetNodesByType is used
        /// without a null check.
        /// </summary>
        public NodeConfiguration GetNodeConfigurationByType(BuildingType buildingType, GameObject prefabVariation)
        {
            return GetNodesByType(buildingType).GetNodeConfigurationVariation(prefabVariation);
        }
        
        public NodeConfiguration GetNodeConfigurationByType(MergedBuildingType mergedBuildingType, GameObject prefabVariation)
        {
            return GetNodesByType(mergedBuildingType).GetNodeConfigurationVariation(prefabVariation);
        }
    }
}
