/*
 * Pairs a map size with a chunk count.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum MapSize
    {
        /// <summary>
        /// Values do not follow the names: Size4 is 5, Size5 is 3, Size6 is 6 and Size7 is 4, so a
        /// stored value is not the size's rank.
        /// </summary>
        Size1 = 0,
        Size2 = 1,
        Size3 = 2,
        Size4 = 5,
        Size5 = 3,
        Size6 = 6,
        Size7 = 4,
        Size8 = 7,
    }

    [Serializable]
    public struct MapChunkSize
    {
        [SerializeField] public MapSize mapSize;
        [SerializeField] public int chunkCount;
    }
}
