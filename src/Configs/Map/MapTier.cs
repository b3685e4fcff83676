/*
 * Serializable pair of a tier type and the player level that reaches it; data saved under the old
 * field name mapTier still loads.
 */
using System;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public struct MapTier
    {
        [FormerlySerializedAs("mapTier")] public TierType tierType;
        public int playerLevel;

        public MapTier(TierType tier, int playerLevel)
        {
            tierType = tier;
            this.playerLevel = playerLevel;
        }
    }
}
