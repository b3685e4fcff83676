/*
 * Serializable record of one keep upgrade: the keep's building variant, how many decks and extras
 * become selectable, the player level it needs, and additional points.
 */
using System;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    [Serializable]
    public struct KeepUpgradeStep
    {
        /// <summary>
        /// Not serialized: the integer value of keepVariant, which
        /// Map.GetKeepUpgradeStepByKeepLevel matches and sorts on.
        /// </summary>
        public int keepLevel => (int) keepVariant;
        public BuildingVariant keepVariant;
        public int selectableDecks;
        public int selectableExtras;
        [FormerlySerializedAs("level")] public int playerLevel;
        public int additionalPoints;

        public KeepUpgradeStep(BuildingVariant keepVariant, int selectableDecks, int selectableExtras, int playerLevel, int additionalPoints)
        {
            this.keepVariant = keepVariant;
            this.selectableDecks = selectableDecks;
            this.selectableExtras = selectableExtras;
            this.playerLevel = playerLevel;
            this.additionalPoints = additionalPoints;
        }
    }
}
