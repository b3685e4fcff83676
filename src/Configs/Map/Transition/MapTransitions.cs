/*
 * ScriptableObject holding two lists of transitions, cell-to-cell transitions and border cliffs,
 * each looked up by HexCellTransition type. The random getters find the first matching entry, then
 * pick one of its variants in proportion to spawnWeight. OnValidate forwards to every entry in
 * both lists.
 */
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "MapTransitions", menuName = "TerraScape/Map/MapTransitions", order = 4)]
    public class MapTransitions : ScriptableObject
    {
        [SerializeField]
        private List<MapTransition> cellTransitions;

        [SerializeField]
        private List<MapTransition> borderCliffs;

        void OnValidate()
        {
            foreach (MapTransition transition in cellTransitions)
            {
                transition.OnValidate();
            }

            foreach (MapTransition border in borderCliffs)
            {
                border.OnValidate();
            }
        }

        public MapTransition GetMapTransition(HexCellTransition transition)
        {
            for (int i = 0; i < cellTransitions.Count; i++)
            {
                if (cellTransitions[i].Transition == transition)
                {
                    return cellTransitions[i];
                }
            }
            return null;
        }

        public MapTransition GetBorderCliff(HexCellTransition transition)
        {
            for (int i = 0; i < borderCliffs.Count; i++)
            {
                if (borderCliffs[i].Transition == transition)
                {
                    return borderCliffs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The type defaults to UNDEFINED. Returns null when no cell transition has that type;
        /// border cliffs are never searched here.
        /// </summary>
        public MapTransitionVariant GetRandomCellTransition(HexCellTransition transition = HexCellTransition.UNDEFINED)
        {
            MapTransition mapTransition = GetMapTransition(transition);
            if (mapTransition == null)
            {
                return null;
            }
            return GetRandomVariantFromList(mapTransition.Variants);
        }

        /// <summary>
        /// Same as the cell version, but searches only the border cliff list.
        /// </summary>
        public MapTransitionVariant GetRandomBorder(HexCellTransition transition = HexCellTransition.UNDEFINED)
        {
            MapTransition mapTransition = GetBorderCliff(transition);
            if (mapTransition == null)
            {
                return null;
            }
            return GetRandomVariantFromList(mapTransition.Variants);
        }

        /// <summary>
        /// Builds a new list with cell transitions first, then border cliffs. Adding or removing
        /// items changes only the copy, though the entries themselves are shared with the asset.
        /// </summary>
        public List<MapTransition> GetAllMapTransitions()
        {
            List<MapTransition> transitions = new List<MapTransition>();
            transitions.AddRange(cellTransitions);
            transitions.AddRange(borderCliffs);
            return transitions;

        }

        /// <summary>
        /// Same search as GetMapTransition: the first cell transition of that type, or null when
        /// none matches.
        /// </summary>
        public MapTransition GetCellTransitionByType(HexCellTransition hexCellTransition)
        {
            for (int i = 0; i < cellTransitions.Count; i++)
            {
                if (cellTransitions[i].Transition == hexCellTransition)
                {
                    return cellTransitions[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Cumulative-weight pick. For example, weights 2, 0 and 8 sum to 10; a drawn value below 2
        /// selects the first variant, and one from 2 up to below 10 selects the third. A
        /// zero-weight variant never raises the bound, so it is never chosen. An empty list returns
        /// null.
        /// </summary>
        private MapTransitionVariant GetRandomVariantFromList(List<MapTransitionVariant> variants)
        {
            int weightSum = 0;

            for (int i = 0; i < variants.Count; i++)
            {
                weightSum += variants[i].spawnWeight;
            }
            int randomValue = Helper.RandomRange(0, weightSum);
            int upperBound = 0;

            for (int i = 0; i < variants.Count; i++)
            {
                upperBound += variants[i].spawnWeight;
                if (randomValue < upperBound)
                {
                    return variants[i];
                }
            }
            return null;
        }
    }
}
