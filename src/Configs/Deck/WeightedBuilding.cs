using UnityEngine;
using UnityEngine.Serialization;

namespace TerraScape.Configs
{
    /// <summary>
    /// Weighted properties of a building
    /// </summary>
    [System.Serializable]
    public class WeightedBuilding
    {
        /// <summary>
        /// Values are stored as given. Range(1, 10) on weight only limits editing in the Unity
        /// inspector, so a weight passed here outside 1 to 10 is kept unchanged.
        /// </summary>
        public WeightedBuilding(BuildingType buildingType, int deckUnlockLevel, int weight, int forceAfterDraws)
        {
            this.buildingType = buildingType;
            // Saved data still under the old name playerUnlockLevel loads into this field.
            this.deckUnlockLevel = deckUnlockLevel;
            this.weight = weight;
            this.forceAfterDraws = forceAfterDraws;
        }

        // Type of building
        [SerializeField] public BuildingType buildingType;

        // Building will be added to the deck pool if player deck level is equal or higher
        [SerializeField][FormerlySerializedAs("playerUnlockLevel")][Tooltip("The building can be selected by deck generation when the deck level is equal or higher")] public int deckUnlockLevel;

        // Defines how often building will be selected in relation to the other unlocked buildings
        // Higher value means more likely to be selected
        [SerializeField][Range(1, 10)] public int weight = 1;

        // The building will be forced into deck after this many card is drawn
        [SerializeField] public int forceAfterDraws = 99;
    }
}
