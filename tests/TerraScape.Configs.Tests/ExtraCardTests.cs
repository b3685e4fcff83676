/*
 * Loads extra cards and card slots from one shared JSON and checks lookups by type, name, category
 * and building. It also checks which cards count as selectable or sandbox cards, slot lookups, the
 * values validation gives to duplicated or ID-less slots, and the copy constructor. Building
 * extras, identified by category, are kept out of the selectable and sandbox lists, and most of
 * the filtering checks turn on that rule.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Extra cards and their slots.
    public class ExtraCardTests
    {
        /// <summary>
        /// Demolish is a plain card with selectable data, and Raise Terrain has none. Granary
        /// (category 10) and Storehouse (category 11) are building extras, yet Granary still asks
        /// for the sandbox and a custom colour. The first slot has an amount of 2 and the second an
        /// unlock ID.
        /// </summary>
        private const string ExtraCardsJson = """
        {
          "extraCards": [
            { "cardName": "Demolish", "cardType": 1, "extraCategory": 1, "pickAfterCards": 3, "deckDependenciesAnd": [ 21 ], "unlockID": { "id": "u-demolish" }, "selectableExtraData": { "availableInSandbox": true, "points": -5 } },
            { "cardName": "Raise Terrain", "cardType": 10, "extraCategory": 4 },
            { "cardName": "Granary", "cardType": 102, "extraCategory": 10, "buildingType": 29, "useCustomColor": true, "customColor": { "r": 1, "g": 0, "b": 0, "a": 1 }, "selectableExtraData": { "availableInSandbox": true } },
            { "cardName": "Storehouse", "cardType": 101, "extraCategory": 11, "buildingType": 14 }
          ],
          "extraCardSlots": [
            { "name": "First", "id": "slot-1", "amount": 2 },
            { "name": "Second", "id": "slot-2", "unlockID": { "id": "unlock-2" } }
          ]
        }
        """;

        /// <summary>
        /// Projects cards to their names so ordered results can be compared as arrays.
        /// </summary>
        private static string[] Names(System.Collections.Generic.IEnumerable<ExtraCard> cards) => cards.Select(c => c.CardName).ToArray();

        [Fact]
        public void ExtraCardsByTypeNameCategoryAndBuilding()
        {
            ExtraCards extraCards = Host.Load<ExtraCards>(ExtraCardsJson);

            Assert.Equal("Raise Terrain", extraCards.GetExtraByType(ExtraCardType.TerraformUp).CardName);
            Assert.Null(extraCards.GetExtraByType(ExtraCardType.RemoveBlocker));
            // Name lookup is case-sensitive by default; passing false lets "demolish" match
            // "Demolish".
            Assert.Null(extraCards.GetExtraByName("demolish"));
            Assert.Equal(ExtraCardType.RemoveBuilding, extraCards.GetExtraByName("demolish", false).CardType);
            Assert.Equal(new[] { "Granary" }, Names(extraCards.GetExtrasByCategory(ExtraCardCategory.SpecialBuilding)));
            // Both the selectable list and the non-building list hold the two cards outside the
            // building categories, in config order.
            Assert.Equal(new[] { "Demolish", "Raise Terrain" }, Names(extraCards.GetAllSelectableExtras()));
            Assert.Equal(new[] { "Demolish", "Raise Terrain" }, Names(extraCards.GetAllExtrasExceptBuildings()));
            Assert.Equal(4, extraCards.GetAllExtras().Count);
            // Building extras are found by their BuildingType, 14 for Storehouse. Well has no
            // card, so the lookup returns null.
            Assert.Equal("Storehouse", extraCards.GetBuildingExtraByType(BuildingType.Storehouse).CardName);
            Assert.Null(extraCards.GetBuildingExtraByType(BuildingType.Well));
        }

        [Fact]
        public void BuildingExtrasAreNeitherSelectableNorInTheSandbox()
        {
            ExtraCards extraCards = Host.Load<ExtraCards>(ExtraCardsJson);

            // Granary asks for the sandbox but is a building extra, and Raise Terrain never asks,
            // so only Demolish remains.
            Assert.Equal(new[] { "Demolish" }, Names(extraCards.GetAllSandboxExtras()));
            Assert.Null(extraCards.GetSelectableExtraByType(ExtraCardType.BuildingGranary));
            Assert.Equal("Raise Terrain", extraCards.GetSelectableExtraByType(ExtraCardType.TerraformUp).CardName);
            Assert.Null(extraCards.GetSelectableExtraByName("Granary"));
            // The selectable name lookup follows the same case rule as GetExtraByName.
            Assert.Null(extraCards.GetSelectableExtraByName("raise terrain"));
            Assert.Equal("Raise Terrain", extraCards.GetSelectableExtraByName("raise terrain", false).CardName);
            Assert.True(ExtraCardCategory.LegendaryBuilding.IsBuildingExtra());
        }

        [Fact]
        public void SlotsByIdAndName()
        {
            ExtraCards extraCards = Host.Load<ExtraCards>(ExtraCardsJson);

            Assert.Equal(2, extraCards.GetExtraCardSlot("slot-1").Amount);
            Assert.Null(extraCards.GetExtraCardSlot("slot-3"));
            Assert.Equal("unlock-2", extraCards.GetExtraCardSlotByName("Second").UnlockID);
            Assert.Null(extraCards.GetExtraCardSlotByName("Third"));
        }

        [Fact]
        public void OnValidateGivesADuplicatedSlotFreshValues()
        {
            // The second slot repeats the first one's name, ID and amount, as a duplicated list
            // element would.
            ExtraCards extraCards = Host.Load<ExtraCards>("""
            { "extraCardSlots": [ { "name": "First", "id": "slot-1", "amount": 2 }, { "name": "First", "id": "slot-1", "amount": 2, "unlockID": { "id": "u" } } ] }
            """);
            Host.Validate(extraCards);

            var slots = extraCards.GetExtraCardSlots();
            Assert.Equal("slot-1", slots[0].ID);
            // Validation keeps the first slot unchanged and resets the duplicate: a new ID, the
            // name "New Slot", an amount of 1 and an empty unlock ID.
            Assert.NotEqual("slot-1", slots[1].ID);
            Assert.Equal("New Slot", slots[1].Name);
            Assert.Equal(1, slots[1].Amount);
            Assert.Equal(string.Empty, slots[1].UnlockID);
        }

        [Fact]
        public void OnValidateGivesALoneSlotWithoutIdFreshValues()
        {
            // With no duplicate in the list, a slot lacking an ID still gets one, and its empty
            // name becomes "New Slot".
            ExtraCards extraCards = Host.Load<ExtraCards>("""{ "extraCardSlots": [ { "name": "", "amount": 0 } ] }""");
            Host.Validate(extraCards);

            ExtraCardSlot slot = extraCards.GetExtraCardSlots().Single();
            Assert.False(string.IsNullOrEmpty(slot.ID));
            Assert.Equal("New Slot", slot.Name);
        }

        [Fact]
        public void CopyKeepsTheCardAndItsSelectData()
        {
            ExtraCards extraCards = Host.Load<ExtraCards>(ExtraCardsJson);
            ExtraCard demolish = extraCards.GetExtraByType(ExtraCardType.RemoveBuilding);
            // The copy constructor has to carry more than name and type. It must also keep the
            // selectable data (points, sandbox flag), the pick threshold, the deck dependencies
            // and the unlock ID.
            ExtraCard copy = new ExtraCard(demolish);

            Assert.Equal("Demolish", copy.CardName);
            Assert.Equal(ExtraCardType.RemoveBuilding, copy.CardType);
            Assert.Equal(-5, copy.Points);
            Assert.True(copy.AvailableInSandbox);
            // Indent level 1 prepends two spaces before the card name and its type in parentheses.
            Assert.Equal("  Demolish (Type: RemoveBuilding)", copy.ToConsoleString(1));
            Assert.Equal(3, copy.PickAfterCards);
            // Deck dependency 21 reads back as Forestry.
            Assert.Equal(new[] { DeckType.Forestry }, copy.DeckDependenciesAnd);
            Assert.Equal("u-demolish", copy.UnlockID);

            ExtraCard granary = new ExtraCard(extraCards.GetExtraByType(ExtraCardType.BuildingGranary));
            // Category 10 makes Granary a building extra and therefore not selectable, even though
            // it has selectable data.
            Assert.True(granary.IsBuildingExtra);
            Assert.False(granary.IsSelectable);
            Assert.Equal(BuildingType.Granary, granary.BuildingType);
            // The JSON colour r 1, g 0, b 0, a 1 equals Color.red.
            Assert.Equal(Color.red, granary.CustomColor);
        }
    }
}
