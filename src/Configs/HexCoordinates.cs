/*
 * Holds an X and Z hex grid coordinate pair; apart from Unity serializing the private fields, only
 * the constructor sets them.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct HexCoordinates
    {
        [SerializeField]
        private int x;
        [SerializeField]
        private int z;

        public int X => x;
        public int Z => z;

        public HexCoordinates(int x, int z)
        {
            this.x = x;
            this.z = z;
        }
    }
}
