/*
 * Pairs a building config with a legendary type and a prefab index. The constructor copies
 * building.BuildingType into buildingType once at construction, and throws when building is null.
 */
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
	public struct BuildingData
	{
		public BuildingType buildingType;

		public Building building;

		public int prefabIndex;

		public LegendaryBuildingType legendaryBuildingType;

		public BuildingData(Building building, LegendaryBuildingType legendaryBuildingType, int prefabIndex = 0)
		{
			buildingType = building.BuildingType;
			this.building = building;
			this.legendaryBuildingType = legendaryBuildingType;
			this.prefabIndex = prefabIndex;
		}
	}
}
