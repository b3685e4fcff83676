/*
 * Serializable transition definition for one HexCellTransition type, with a spawn chance, ambient
 * audio and a list of prefab variants. The variant type is declared alongside it. OnValidate
 * rewrites the bracketed transition label and each variant's name from its prefab.
 */
using System;
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapTransition
    {
        [SerializeField]
        private string name = "";
        public string Name { get => name; }

        [SerializeField]
        private HexCellTransition transition;
        public HexCellTransition Transition { get => transition; }

        [SerializeField, Range(0f, 1f)]
        private float spawnChance = 1f;
        public float SpawnChance { get => spawnChance; }

        [SerializeField]
        private List<MapTransitionVariant> variants = new List<MapTransitionVariant>();
        public List<MapTransitionVariant> Variants { get => variants; }

        [SerializeField]
        private AudioClip ambientClip;
        public AudioClip AmbientClip { get => ambientClip; }
        [SerializeField]
        private float volume = 1f;
        public float Volume { get => volume; }

        /// <summary>
        /// Picks with GetRandomObjectFromList and never reads spawnWeight; MapTransitions applies
        /// the weights in its own picker instead.
        /// </summary>
        public MapTransitionVariant GetRandomVariant()
        {
            return Variants.GetRandomObjectFromList();
        }

        public void OnValidate()
        {
            name = "[" + Transition.ToString().ToUpper() + "]";
            foreach (MapTransitionVariant variant in Variants)
            {
                // For example, a prefab whose text is "CliffA (UnityEngine.GameObject)" is renamed
                // "CliffA ", keeping the space before the removed suffix.
                string prefab = variant.prefab.ToString();
                variant.name = prefab.Replace("(UnityEngine.GameObject)", "");
            }
        }
    }

    [Serializable]
    public class MapTransitionVariant
    {
        public string name = "";
        public GameObject prefab;
        /// <summary>
        /// Relative weight used by MapTransitions' cumulative picker; a weight of 0 means the
        /// variant is never chosen there.
        /// </summary>
        [Range(0, 100)]
        public int spawnWeight = 1;
    }
}
