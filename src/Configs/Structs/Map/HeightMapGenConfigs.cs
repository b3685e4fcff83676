/*
 * Holds the inspector settings for height map generation: cluster counts, ranges and falloff for
 * grass, thicket and swamp, noise and elevation scales, a coast rule, and optional custom height
 * and mask textures. Every field after useDefaults uses ConditionalField with the inverse flag, so
 * the inspector shows them only while useDefaults is false.
 */
using System;
using MyBox;
using TerraScape.Configs;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public struct HeightMapGenConfigs
    {
        public bool useDefaults;

        [Header("Biome Spawn Configs")]

        [ConditionalField("useDefaults", true)] public int grassClustersMaxCount;
        [ConditionalField("useDefaults", true)] public int grassClusterRange;
        [ConditionalField("useDefaults", true), Range(0f, 1f)] public float grassClusterChanceDecreasePerRange;

        /// <summary>
        /// FormerlySerializedAs loads values stored under the forest field names into these thicket
        /// fields; removing it would reset them in existing assets.
        /// </summary>
        [ConditionalField("useDefaults", true), FormerlySerializedAs("forestClustersMaxCount")] public int thicketClustersMaxCount;
        [ConditionalField("useDefaults", true), FormerlySerializedAs("forestClusterRange")] public int thicketClusterRange;
        [ConditionalField("useDefaults", true), Range(0f, 1f), FormerlySerializedAs("forestClusterChanceDecreasePerRange")] public float thicketClusterChanceDecreasePerRange;

        [ConditionalField("useDefaults", true)] public int swampClustersMaxCount;
        [ConditionalField("useDefaults", true)] public int swampClusterRange;
        [ConditionalField("useDefaults", true), Range(0f, 1f)] public float swampClusterChanceDecreasePerRange;

        [Header("Mag Gen Configs & Pre Generated Maps")]
        [ConditionalField("useDefaults", true)] public float noiseMapScale;
        [ConditionalField("useDefaults", true)] public float heightMapScale;
        [ConditionalField("useDefaults", true)] public float elevationScale;
        [ConditionalField("useDefaults", true)] public int heightMapElevationOffset;
        [ConditionalField("useDefaults", true)] public int minSeaTilesForCoast;

        /// <summary>
        /// The tooltip requires each texture's width and height to equal the map size's chunk count
        /// times 4, for example 8 chunks gives a 32 by 32 texture; textures of any other size are
        /// not applied.
        /// </summary>
        [ConditionalField("useDefaults", true), Tooltip("Heightmaps MUST have the width & height of MapSize -> ChunkCount * 4; otherwise will not be applied!")] public Texture2D[] customHeightMaps;
        [ConditionalField("useDefaults", true), Tooltip("ShapeMaps MUST have the width & height of MapSize -> ChunkCount * 4; otherwise will not be applied!")] public Texture2D[] customMaskMaps;
    }
}
