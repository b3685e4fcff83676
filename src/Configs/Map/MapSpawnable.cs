/*
 * Gives a serializable base for spawnable map content a set of type tests. Each Is method reports
 * whether the instance is a given subclass, and each Get method returns it cast to that subclass
 * or null. GetPrefab reads the prefab field of whichever subclass matches.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public class MapSpawnable
    {
        public bool IsMapFeature()
        {
            if (this is MapFeature mapFeature)
                return true;

            return false;
        }

        public MapFeature GetMapFeature()
        {
            if (this is MapFeature mapFeature)
                return mapFeature;

            return null;
        }

        public bool IsMapBlocker()
        {
            if (this is MapFeature mapFeature)
                return true;

            return false;
        }

        public bool IsMapDecoration()
        {
            if (this is MapDecoration mapDecoration)
                return true;

            return false;
        }

        public MapDecoration GetMapDecoration()
        {
            if (this is MapDecoration mapDecoration)
                return mapDecoration;

            return null;
        }

        /// <summary>
        /// Checks MapFeature before MapDecoration; a base instance that is neither yields null.
        /// </summary>
        public GameObject GetPrefab()
        {
            if (this is MapFeature mapFeature)
                return mapFeature.featurePrefab;

            if (this is MapDecoration mapDecoration)
                return mapDecoration.decorationPrefab;

            return null;
        }
    }

}
