/*
 * A serializable pair of an integer threshold and the additional points attached to it.
 */
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable]
    public struct Threshhold
    {
        public int threshhold;
        public int additionalPoints;
    }
}
