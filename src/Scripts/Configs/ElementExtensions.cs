/*
 * Helpers for building configs, merged-building formations, card stacks and a few terrain enums.
 * The Building helpers that take a LegendaryBuildingType resolve an override first: when the type
 * is set and the building has that legendary, its value or table is used, else the base
 * building's. Whole-table getters swap the table as a unit, while per-key lookups fall back to the
 * base table when the legendary table lacks the key. IsSimilarTo tests formations under each
 * HexDirection rotation built by GetRotated. The stack helpers edit the passed list in place,
 * keyed by building type plus legendary type or by card type, and return that same list.
 */
using System;
using System.Collections.Generic;
using TerraScape.Utilities;
using UnityEngine;

namespace TerraScape.Configs
{
	public static class ExtensionMethods
	{
		public static int GetRecyclePoints(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// A set legendary type with an existing entry returns that entry's RecyclePoints; an
			// unset type or a missing entry falls back to the base QualityRecyclePoints.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.RecyclePoints;
				}
			}
			return self.QualityRecyclePoints;
		}

		public static int GetRange(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// A legendary Range of -1 or lower means no override. Example: legendary -1 with
				// base 2 yields 2, while legendary 0 yields 0.
				if (legendaryBuildingByType != null && legendaryBuildingByType.Range > -1)
				{
					return legendaryBuildingByType.Range;
				}
			}
			return self.Range;
		}

		public static Dictionary<int, int> GetBuildingInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// The legendary table replaces the base one as a whole, with no merging: keys it lacks
			// are not filled from the base table, unlike GetInfluencePointsForBuilding. The stored
			// dictionary is returned, so editing it changes the config.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.buildingInfluenceTable;
				}
			}
			return self.buildingInfluenceTable;
		}

		public static Dictionary<int, int> GetMergedBuildingInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// Same whole-table choice as GetBuildingInfluenceTable, for the merged-building table.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.mergedBuildingInfluenceTable;
				}
			}
			return self.mergedBuildingInfluenceTable;
		}

		public static Dictionary<int, int> GetFeatureInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// Same whole-table choice, for the map-feature table.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.featureInfluenceTable;
				}
			}
			return self.featureInfluenceTable;
		}

		public static Dictionary<int, int> GetBiomeInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// Same whole-table choice, for the biome table.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.biomeInfluenceTable;
				}
			}
			return self.biomeInfluenceTable;
		}

		public static Dictionary<int, bool> GetBuildingHighlightInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// Same whole-table choice, for the building highlight flags.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.buildingHighlightInfluenceTable;
				}
			}
			return self.buildingHighlightInfluenceTable;
		}

		public static Dictionary<int, bool> GetMergedBuildingHighlightInfluenceTable(this Building self, LegendaryBuildingType legendaryBuildingType)
		{
			// Same whole-table choice, for the merged-building highlight flags.
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				if (legendaryBuildingByType != null)
				{
					return legendaryBuildingByType.mergedBuildingHighlightInfluenceTable;
				}
			}
			return self.mergedBuildingHighlightInfluenceTable;
		}

		/// <summary>
		/// Base-only lookup for the public overload below; a type absent from the table counts as
		/// false. Overload resolution by argument count picks this private version there, so that
		/// call does not recurse.
		/// </summary>
		private static bool HasHighlightInfluencePointsForBuilding(this Building self, BuildingType type)
		{
			if (self.buildingHighlightInfluenceTable.TryGetValue((int)type, out bool value))
			{
				return value;
			}
			return false;
		}

		public static bool HasHighlightInfluencePointsForBuilding(this Building self, LegendaryBuildingType legendaryBuildingType, BuildingType type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Falls back per key: an unset legendary type, a missing legendary, or a legendary
				// table without this type defers to the base table. A legendary entry of false
				// still wins over a base true.
				if (legendaryBuildingByType != null && legendaryBuildingByType.buildingHighlightInfluenceTable.TryGetValue((int)type, out bool value))
				{
					return value;
				}
			}
			return self.HasHighlightInfluencePointsForBuilding(type);
		}

		private static int GetInfluencePointsForBuilding(this Building self, BuildingType type)
		{
			// A type absent from the base table contributes 0 influence.
			if (self.buildingInfluenceTable.TryGetValue((int)type, out int value))
			{
				return value;
			}
			return 0;
		}

		public static int GetInfluencePointsForBuilding(this Building self, LegendaryBuildingType legendaryBuildingType, BuildingType type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Example: legendary table holding 3 for this type and base holding 5 returns 3;
				// without the legendary entry it returns 5; with neither entry, 0.
				if (legendaryBuildingByType != null && legendaryBuildingByType.buildingInfluenceTable.TryGetValue((int)type, out int value))
				{
					return value;
				}
			}
			return self.GetInfluencePointsForBuilding(type);
		}

		private static bool HasHighlightInfluencePointsForMergedBuilding(this Building self, MergedBuildingType type)
		{
			// Base-only merged-building flag; missing keys count as false.
			if (self.mergedBuildingHighlightInfluenceTable.TryGetValue((int)type, out bool value))
			{
				return value;
			}
			return false;
		}

		public static bool HasHighlightInfluencePointsForMergedBuilding(this Building self, LegendaryBuildingType legendaryBuildingType, MergedBuildingType type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Same per-key fallback as the building highlight lookup, keyed by
				// MergedBuildingType.
				if (legendaryBuildingByType != null && legendaryBuildingByType.mergedBuildingHighlightInfluenceTable.TryGetValue((int)type, out bool value))
				{
					return value;
				}
			}
			return self.HasHighlightInfluencePointsForMergedBuilding(type);
		}

		private static int GetInfluencePointsForMergedBuilding(this Building self, MergedBuildingType type)
		{
			// Base-only merged-building points; missing keys give 0.
			if (self.mergedBuildingInfluenceTable.TryGetValue((int)type, out int value))
			{
				return value;
			}
			return 0;
		}

		public static int GetInfluencePointsForMergedBuilding(this Building self, LegendaryBuildingType legendaryBuildingType, MergedBuildingType type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Legendary value if present for this merged type, otherwise the base value or 0.
				if (legendaryBuildingByType != null && legendaryBuildingByType.mergedBuildingInfluenceTable.TryGetValue((int)type, out int value))
				{
					return value;
				}
			}
			return self.GetInfluencePointsForMergedBuilding(type);
		}

		private static bool HasHighlightInfluencePointsForMapFeature(this Building self, HexCellFeature type)
		{
			// Base-only feature highlight flag; missing keys count as false.
			if (self.featureHighlightInfluenceTable.TryGetValue((int)type, out bool value))
			{
				return value;
			}
			return false;
		}

		public static bool HasHighlightInfluencePointsForMapFeature(this Building self, LegendaryBuildingType legendaryBuildingType, HexCellFeature type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Per-key fallback for map features: the legendary flag wins when it exists,
				// otherwise the base flag.
				if (legendaryBuildingByType != null && legendaryBuildingByType.featureHighlightInfluenceTable.TryGetValue((int)type, out bool value))
				{
					return value;
				}
			}
			return self.HasHighlightInfluencePointsForMapFeature(type);
		}

		private static int GetInfluencePointsForMapFeature(this Building self, HexCellFeature type)
		{
			// Base-only feature points; missing keys give 0.
			if (self.featureInfluenceTable.TryGetValue((int)type, out int value))
			{
				return value;
			}
			return 0;
		}

		public static int GetInfluencePointsForMapFeature(this Building self, LegendaryBuildingType legendaryBuildingType, HexCellFeature type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Legendary feature points when the key is present, otherwise the base table's
				// value or 0.
				if (legendaryBuildingByType != null && legendaryBuildingByType.featureInfluenceTable.TryGetValue((int)type, out int value))
				{
					return value;
				}
			}
			return self.GetInfluencePointsForMapFeature(type);
		}

		private static bool HasHighlightInfluencePointsForMapBiome(this Building self, HexCellBiome type)
		{
			// Base-only biome highlight flag; missing keys count as false.
			if (self.biomeHighlightInfluenceTable.TryGetValue((int)type, out bool value))
			{
				return value;
			}
			return false;
		}

		public static bool HasHighlightInfluencePointsForMapBiome(this Building self, LegendaryBuildingType legendaryBuildingType, HexCellBiome type)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Per-key fallback for biomes, same rules as the feature lookup.
				if (legendaryBuildingByType != null && legendaryBuildingByType.biomeHighlightInfluenceTable.TryGetValue((int)type, out bool value))
				{
					return value;
				}
			}
			return self.HasHighlightInfluencePointsForMapBiome(type);
		}

		private static int GetInfluencePointsForMapBiome(this Building self, HexCellBiome biome)
		{
			// Base-only biome points; missing keys give 0.
			if (self.biomeInfluenceTable.TryGetValue((int)biome, out int value))
			{
				return value;
			}
			return 0;
		}

		public static int GetInfluencePointsForMapBiome(this Building self, LegendaryBuildingType legendaryBuildingType, HexCellBiome biome)
		{
			if (!legendaryBuildingType.IsNotSet())
			{
				LegendaryBuilding legendaryBuildingByType = self.GetLegendaryBuildingByType(legendaryBuildingType);
				// Legendary biome points when present for this biome, otherwise the base value or
				// 0.
				if (legendaryBuildingByType != null && legendaryBuildingByType.biomeInfluenceTable.TryGetValue((int)biome, out int value))
				{
					return value;
				}
			}
			return self.GetInfluencePointsForMapBiome(biome);
		}

		public static string ToConsoleString(this Building building, int indentation = 0)
		{
			// One-line debug summary: the indented name and type go through ExtendWidth(50) before
			// base points, range and ground type are appended.
			string consoleString = Helper.GetIndentationStr(indentation) + building.BuildingName + " (Type: " + building.BuildingType.ToString() + ")";
			return consoleString.ExtendWidth(50) + "Base Points: " + building.BasePoints + " / Range: " + building.Range + " / Ground Type: " + building.GroundType;
		}

		public static string ToConsoleString(this ExtraCard extra, int indentation = 0)
		{
			return Helper.GetIndentationStr(indentation) + extra.CardName + " (Type: " + extra.CardType.ToString() + ")";
		}

		public static bool IsEqualTo(this Building building, Building other)
		{
			if (other == null)
			{
				return false;
			}
			// Only name, type, image, base points, range and ground type are compared; influence
			// tables and other settings do not affect the result. The & operators evaluate every
			// comparison even after one fails.
			return building.BuildingName.Equals(other.BuildingName) & (building.BuildingType == other.BuildingType) & (building.Image == other.Image) & (building.BasePoints == other.BasePoints) & (building.Range == other.Range) & (building.GroundType == other.GroundType);
		}

		public static bool IsValidElement(this MergedBuildingFormationElement element, List<HexCellFeature> validBlockersForMBFormations)
		{
			// An empty element is never valid. A blocker is valid only if its blockerType is in
			// the allowed list; a building element is valid unless its type is NONE.
			if (!element.isEmpty)
			{
				if (!element.isBlocker)
				{
					return element.buildingType != BuildingType.NONE;
				}
				return validBlockersForMBFormations.Contains(element.blockerType);
			}
			return false;
		}

		public static bool IsValidBuilding(this MergedBuildingFormationElement element)
		{
			// Building-only variant that needs no blocker list; blockers and empty elements return
			// false.
			if (!element.isEmpty && !element.isBlocker)
			{
				return element.buildingType != BuildingType.NONE;
			}
			return false;
		}

		public static bool IsBuilding(this MergedBuildingFormationElement element, BuildingType type)
		{
			// Empty and blocker elements return false even if their buildingType field equals
			// type.
			if (!element.isEmpty && !element.isBlocker)
			{
				return element.buildingType == type;
			}
			return false;
		}

		public static bool IsValidBlocker(this MergedBuildingFormationElement element, List<HexCellFeature> validBlockersForMBFormations)
		{
			// Only non-empty blockers are checked against the list; building elements return
			// false.
			if (!element.isEmpty && element.isBlocker)
			{
				return validBlockersForMBFormations.Contains(element.blockerType);
			}
			return false;
		}

		public static bool IsBlocker(this MergedBuildingFormationElement element, HexCellFeature type)
		{
			// Empty and building elements return false even if their blockerType field equals
			// type.
			if (!element.isEmpty && element.isBlocker)
			{
				return element.blockerType == type;
			}
			return false;
		}

		public static bool IsEqualTo(this MergedBuildingFormationElement element, MergedBuildingFormationElement other)
		{
			// Both elements must agree on isEmpty and isBlocker before only the type field for
			// that kind is compared. Two empty elements are still compared by their leftover
			// buildingType or blockerType, so they can differ.
			if (other != null && element.isEmpty == other.isEmpty && element.isBlocker == other.isBlocker)
			{
				if (element.isBlocker)
				{
					return element.blockerType == other.blockerType;
				}
				return element.buildingType == other.buildingType;
			}
			return false;
		}

		public static bool IsEqualTo(this MergedBuildingFormation formation, MergedBuildingFormation other)
		{
			// This formation's centre must be non-null; a null centre in other compares unequal.
			if (other != null && formation.centerElement != null && formation.centerElement.IsEqualTo(other.centerElement))
			{
				bool isEqual = true;
				// A null outer element here is skipped and matches anything in other, but a
				// non-null element facing a null in other fails, so a.IsEqualTo(b) can differ from
				// b.IsEqualTo(a). other.outerElements must be at least as long as this
				// formation's.
				for (int i = 0; i < formation.outerElements.Length; i++)
				{
					if (formation.outerElements[i] != null)
					{
						isEqual &= formation.outerElements[i].IsEqualTo(other.outerElements[i]);
					}
				}
				if (isEqual)
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsSimilarTo(this MergedBuildingFormation formation, MergedBuildingFormation other)
		{
			if (other != null)
			{
				// Rotates other, not this formation, through every HexDirection value and asks the
				// rotated copy to match, so nulls in other match anything while nulls in this
				// formation only match nulls. other's centre must be non-null for any rotation to
				// match.
				foreach (HexDirection rotationDirection in Enum.GetValues(typeof(HexDirection)))
				{
					if (other.GetRotated(rotationDirection).IsEqualTo(formation))
					{
						return true;
					}
				}
			}
			return false;
		}

		public static MergedBuildingFormation GetRotated(this MergedBuildingFormation formation, HexDirection rotationDirection)
		{
			MergedBuildingFormation rotated = new MergedBuildingFormation();
			// The centre does not move under rotation and keeps its element.
			rotated.centerElement = formation.centerElement;
			rotated.rotation = rotationDirection;
			for (int i = 0; i < HexMetrics.maxNeighbors; i++)
			{
				// Element i moves to slot (rotation + i) mod maxNeighbors; adding maxNeighbors
				// before the modulo keeps the index non-negative. Example with maxNeighbors 6 and
				// rotation 2: element 0 lands in slot 2 and element 5 in (2 + 5 + 6) % 6 = 1.
				rotated.outerElements[((int)(rotationDirection + i) + HexMetrics.maxNeighbors) % HexMetrics.maxNeighbors] = formation.outerElements[i];
			}
			return rotated;
		}

		public static string ToConsoleString(this Deck deck, int indentation = 0)
		{
			string consoleString = Helper.GetIndentationStr(indentation) + deck.DeckName;
			consoleString = consoleString.ExtendWidth(50 - (indentation + 2 * Helper.indentationString.Length));
			// Each deck building follows on its own line, one indentation level deeper, through
			// the BuildingType overload below.
			foreach (DeckBuilding deckBuilding in deck.DeckBuildings)
			{
				consoleString = consoleString + "\n" + deckBuilding.buildingType.ToConsoleString(indentation + 1);
			}
			return consoleString;
		}

		public static string ToConsoleString(this BuildingType deckBuilding, int indentation = 0)
		{
			// Reads the global Configurations._configs catalogue; a type missing from it makes
			// GetBuildingByType return null and the next line throw.
			Building buildingByType = Configurations._configs.buildings.GetBuildingByType(deckBuilding);
			return Helper.GetIndentationStr(indentation) + buildingByType.BuildingName + " (Type: " + buildingByType.BuildingType.ToString() + ")";
		}

		public static List<BuildingStack> AddOrRemoveBuilding(this List<BuildingStack> deckbuildings, BuildingType building, LegendaryBuildingType legendaryBuildingType, int count)
		{
			int index = -1;
			for (int i = 0; i < deckbuildings.Count; i++)
			{
				// Stacks are keyed by building type plus legendary type, so one building with a
				// different legendary type is a separate stack; the first matching stack is used.
				if (deckbuildings[i].buildingType == building && deckbuildings[i].legendaryBuildingType == legendaryBuildingType)
				{
					index = i;
					break;
				}
			}
			if (index > -1)
			{
				// count is a delta. Example: a stack of 3 with count -5 reaches -2 and is removed;
				// count 2 gives 5 and the entry is replaced by a new stack of 5. A missing stack
				// is created only for a positive count, so removing from nothing changes nothing.
				int newCount = deckbuildings[index].count + count;
				if (newCount > 0)
				{
					deckbuildings[index] = new BuildingStack(building, legendaryBuildingType, newCount);
				}
				else
				{
					deckbuildings.RemoveAt(index);
				}
			}
			else if (count > 0)
			{
				deckbuildings.Add(new BuildingStack(building, legendaryBuildingType, count));
			}
			// Returns the same list it changed, so calls can be chained.
			return deckbuildings;
		}

		public static int GetCountForBuildingType(this List<BuildingStack> deckbuildings, BuildingType building, LegendaryBuildingType legendaryBuildingType)
		{
			int index = -1;
			for (int i = 0; i < deckbuildings.Count; i++)
			{
				if (deckbuildings[i].buildingType == building && deckbuildings[i].legendaryBuildingType == legendaryBuildingType)
				{
					index = i;
					break;
				}
			}
			if (index > -1)
			{
				return deckbuildings[index].count;
			}
			// 0 when no stack matches the pair.
			return 0;
		}

		public static List<BuildingStack> SetBuilding(this List<BuildingStack> deckbuildings, BuildingType building, LegendaryBuildingType legendaryBuildingType, int count)
		{
			int index = -1;
			for (int i = 0; i < deckbuildings.Count; i++)
			{
				if (deckbuildings[i].buildingType == building && deckbuildings[i].legendaryBuildingType == legendaryBuildingType)
				{
					index = i;
					break;
				}
			}
			if (index > -1)
			{
				// count is absolute here: a positive value overwrites the stack, while zero or
				// less removes it or, when absent, adds nothing.
				if (count > 0)
				{
					deckbuildings[index] = new BuildingStack(building, legendaryBuildingType, count);
				}
				else
				{
					deckbuildings.RemoveAt(index);
				}
			}
			else if (count > 0)
			{
				deckbuildings.Add(new BuildingStack(building, legendaryBuildingType, count));
			}
			return deckbuildings;
		}

		public static bool IsBuildingExtra(this ExtraCardCategory extraCategory)
		{
			// True for the special, normal and legendary building categories; false for every
			// other category.
			if (extraCategory != ExtraCardCategory.SpecialBuilding && extraCategory != ExtraCardCategory.NormalBuilding)
			{
				return extraCategory == ExtraCardCategory.LegendaryBuilding;
			}
			return true;
		}

		public static List<CardStack> AddOrRemoveExtra(this List<CardStack> extraCards, ExtraCardType extraType, int count)
		{
			int index = -1;
			for (int i = 0; i < extraCards.Count; i++)
			{
				// Same delta rules as AddOrRemoveBuilding, keyed by card type alone.
				if (extraCards[i].cardType == extraType)
				{
					index = i;
					break;
				}
			}
			if (index > -1)
			{
				int newCount = extraCards[index].count + count;
				if (newCount > 0)
				{
					extraCards[index] = new CardStack(extraType, newCount);
				}
				else
				{
					extraCards.RemoveAt(index);
				}
			}
			else if (count > 0)
			{
				extraCards.Add(new CardStack(extraType, count));
			}
			return extraCards;
		}

		public static List<CardStack> SetExtra(this List<CardStack> extraCards, ExtraCardType extraType, int count)
		{
			int index = -1;
			for (int i = 0; i < extraCards.Count; i++)
			{
				if (extraCards[i].cardType == extraType)
				{
					index = i;
					break;
				}
			}
			if (index > -1)
			{
				// Absolute count, same rules as SetBuilding, keyed by card type alone.
				if (count > 0)
				{
					extraCards[index] = new CardStack(extraType, count);
				}
				else
				{
					extraCards.RemoveAt(index);
				}
			}
			else if (count > 0)
			{
				extraCards.Add(new CardStack(extraType, count));
			}
			return extraCards;
		}

		public static bool CanBeChangedAsReward(this HexCellBiome self)
		{
			// Biomes listed here are excluded from reward changes; any value not listed returns
			// true.
			switch (self)
			{
			case HexCellBiome.NONE:
			case HexCellBiome.hole:
			case HexCellBiome.sea:
			case HexCellBiome.lake:
			case HexCellBiome.undefined:
				return false;
			default:
				return true;
			}
		}

		public static bool IsSeasonalEventDecorationVariant(this MapDecorationVariant decorationVariant)
		{
			// Delegates to the SeasonalEventType overload defined below.
			return decorationVariant.seasonalEventType.IsSeasonalEventDecorationVariant();
		}

		public static bool CanBeSpawnedAsReward(this HexCellFeature self)
		{
			// River is the only feature excluded from reward spawning.
			if (self == HexCellFeature.river)
			{
				return false;
			}
			return true;
		}

		public static bool IsSpecialTransition(this HexCellTransition transition)
		{
			// True only for the wood and stone terrace transitions.
			if (transition != HexCellTransition.TerraceWood)
			{
				return transition == HexCellTransition.TerraceStone;
			}
			return true;
		}

		public static bool IsSeasonalEventDecorationVariant(this SeasonalEventType variant)
		{
			// Any set seasonal event type counts; an unset one does not.
			return !variant.IsNotSet();
		}
	}
}
