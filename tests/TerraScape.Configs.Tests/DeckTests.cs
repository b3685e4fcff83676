/*
 * Tests deck lookups, scaled unlock levels, and the list helpers that keep stacks of buildings and
 * cards in a hand. Start loads a building catalogue and the decks through Host.Load and installs
 * both in one Host.Start call. The tests expect deck entries to be filtered by each building's own
 * main deck. The stack tests need no start: they call the list helpers directly, or read rewards
 * from a merged-building list loaded on its own.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Decks and the stacks in a hand.
    public class DeckTests
    {
        private const string BuildingsJson = """
        {
          "buildingInfos": [
            { "buildingName": "Keep", "buildingType": 16, "mainBuildingInDeck": 1 },
            { "buildingName": "Lumberjack", "buildingType": 11, "mainBuildingInDeck": 21 },
            { "buildingName": "Forester", "buildingType": 6, "mainBuildingInDeck": 21 },
            { "buildingName": "Saw Mill", "buildingType": 18, "mainBuildingInDeck": 21 }
          ]
        }
        """;

        /// <summary>
        /// Forestry lists the Keep at level 1, but the Keep's main deck is the Castle deck, so
        /// Forestry's main-deck results leave it out, and its remaining levels are 0, 2 and 4.
        /// </summary>
        private const string DecksJson = """
        {
          "deckSelectionCount": 4, "startDeck": 21,
          "decks": [
            { "deckName": "Castle", "deckType": 1, "deckBuildings": [ { "buildingType": 16, "deckUnlockLevel": 0 } ] },
            {
              "deckName": "Forestry", "deckType": 21,
              "deckBuildings": [
                { "buildingType": 11, "deckUnlockLevel": 0 },
                { "buildingType": 6, "deckUnlockLevel": 4 },
                { "buildingType": 16, "deckUnlockLevel": 1 },
                { "buildingType": 18, "deckUnlockLevel": 2 }
              ]
            }
          ]
        }
        """;

        private static Decks Start()
        {
            return Host.Start(c =>
            {
                c.buildings = Host.Load<Buildings>(BuildingsJson);
                c.decks = Host.Load<Decks>(DecksJson);
            }).decks;
        }

        [Fact]
        public void DecksByTypeNameAndStart()
        {
            Decks decks = Start();

            Assert.Equal("Forestry", decks.GetDeckByType(DeckType.Forestry).DeckName);
            Assert.Null(decks.GetDeckByType(DeckType.Fishery));
            // Deck names compare case-sensitively unless false is passed, as with building names.
            Assert.Null(decks.GetDeckByName("forestry"));
            Assert.Equal(DeckType.Forestry, decks.GetDeckByName("forestry", false).DeckType);
            // ExceptKeep leaves out the Castle deck, the one that holds the Keep.
            Assert.Equal(new[] { "Forestry" }, decks.GetAllDecksExceptKeep().Select(d => d.DeckName));
            Assert.Equal(2, decks.GetAllDecks().Count);
            Assert.Equal(DeckType.Forestry, decks.StartDeck);
            Assert.Equal(4, decks.DeckSelectionCount);
        }

        [Fact]
        public void MainBuildingsAreOrderedByUnlockLevelAndLeaveOtherDecksOut()
        {
            Deck forestry = Start().GetDeckByType(DeckType.Forestry);

            // The weighted buildings come sorted by unlock level (0, 2, 4), while the type and
            // building lists keep JSON order.
            Assert.Equal(new[] { BuildingType.Lumberjack, BuildingType.SawMill, BuildingType.Forester }, forestry.GetMainDeckWeightedBuildings().Select(b => b.buildingType));
            Assert.Equal(new[] { BuildingType.Lumberjack, BuildingType.Forester, BuildingType.SawMill }, forestry.GetMainDeckBuildingTypes());
            Assert.Equal(new[] { "Lumberjack", "Forester", "Saw Mill" }, forestry.GetMainDeckBuildings().Select(b => b.BuildingName));
        }

        [Fact]
        public void UnlockLevelsAreScaledByTheGameSpeedMultiplier()
        {
            Deck forestry = Start().GetDeckByType(DeckType.Forestry);

            // Each level is multiplied by the speed multiplier before the comparison: at 1.5 the
            // levels become 0, 3 and 6, so at level 2 only the Lumberjack is unlocked.
            Assert.Equal(new[] { BuildingType.Lumberjack, BuildingType.SawMill }, forestry.GetUnlockedMainDeckWeightedBuildings(2, 1f).Select(b => b.buildingType));
            Assert.Equal(new[] { BuildingType.Lumberjack }, forestry.GetUnlockedMainDeckWeightedBuildings(2, 1.5f).Select(b => b.buildingType));
            // The first unlock level is the lowest level above 0 among the main-deck buildings:
            // SawMill's 2, or 3 at 1.5; the Keep's 1 does not count. A building not in the deck
            // gives -1.
            Assert.Equal(2, forestry.GetFirstDeckUnlockLevel(1f));
            Assert.Equal(3, forestry.GetFirstDeckUnlockLevel(1.5f));
            Assert.Equal(6, forestry.GetDeckUnlockLevelOfBuilding(BuildingType.Forester, 1.5f));
            Assert.Equal(-1, forestry.GetDeckUnlockLevelOfBuilding(BuildingType.Well, 1f));
        }

        [Fact]
        public void NextPreviousAndCurrentUnlockLevels()
        {
            Deck forestry = Start().GetDeckByType(DeckType.Forestry);

            // Next gives the lowest level at or above the one given (2 gives 2, 3 gives 4, and 5
            // gives -1 because no level is left); previous gives the highest level strictly below
            // (4 gives 2, 2 gives 0).
            Assert.Equal(2, forestry.GetNextDeckUnlockLevel(2, 1f));
            Assert.Equal(4, forestry.GetNextDeckUnlockLevel(3, 1f));
            Assert.Equal(-1, forestry.GetNextDeckUnlockLevel(5, 1f));
            Assert.Equal(2, forestry.GetPreviousDeckUnlockLevel(4, 1f));
            Assert.Equal(0, forestry.GetPreviousDeckUnlockLevel(2, 1f));
            // The current index counts the reached levels in the order 0, 2, 4: level 3 reaches 0
            // and 2, so the index is 1, and level 1 reaches only 0, so the index is 0.
            Assert.Equal(1, forestry.GetCurrentLevelIndex(3, 1f));
            Assert.Equal(0, forestry.GetCurrentLevelIndex(1, 1f));
            Assert.Equal(2, forestry.GetCurrentLevelIndex(4, 1f));
        }

        [Fact]
        public void ConsoleStringListsTheDeckBuildings()
        {
            Deck forestry = Start().GetDeckByType(DeckType.Castle);

            // The deck name is padded to 46 characters, and each building follows on its own line,
            // indented by two spaces.
            Assert.Equal("Castle".PadRight(46) + "\n  Keep (Type: Keep)", forestry.ToConsoleString());
        }

        private const string RewardsJson = """
        {
          "mergedBuildingInfos": [
            {
              "mergedBuildingType": 11,
              "buildingReward": [ { "buildingType": 11, "count": 2 }, { "buildingType": 11, "legendaryBuildingType": 1, "count": 1 } ],
              "extraCardReward": [ { "cardType": 3, "count": 2 } ]
            }
          ]
        }
        """;

        [Fact]
        public void RewardStacksAreAddedToAHandAndGoWhenTheyDropToZero()
        {
            // The settlement rewards two plain Lumberjacks, one Type1 legendary Lumberjack and two
            // extra cards; the hand starts with one plain Lumberjack.
            MergedBuilding settlement = Host.Load<MergedBuildings>(RewardsJson).GetMergedBuildingByType(MergedBuildingType.ForestSettlement);
            List<BuildingStack> buildings = new List<BuildingStack> { new BuildingStack(BuildingType.Lumberjack, LegendaryBuildingType.NONE, 1) };
            List<CardStack> cards = new List<CardStack>();

            foreach (BuildingStack reward in settlement.BuildingReward)
            {
                buildings.AddOrRemoveBuilding(reward.buildingType, reward.legendaryBuildingType, reward.count);
            }
            foreach (CardStack reward in settlement.ExtraCardReward)
            {
                cards.AddOrRemoveExtra(reward.cardType, reward.count);
            }

            // Stacks are keyed by building type and legendary type together: 1 + 2 gives 3 plain
            // Lumberjacks, the legendary one forms its own stack, and a type that is not held
            // counts 0.
            Assert.Equal(3, buildings.GetCountForBuildingType(BuildingType.Lumberjack, LegendaryBuildingType.NONE));
            Assert.Equal(1, buildings.GetCountForBuildingType(BuildingType.Lumberjack, LegendaryBuildingType.Type1));
            Assert.Equal(0, buildings.GetCountForBuildingType(BuildingType.Forester, LegendaryBuildingType.NONE));
            Assert.Equal(2, cards.Single().count);

            // Taking 3 from 3 removes the plain stack; taking 5 from the two cards goes below zero
            // and removes that stack too.
            buildings.AddOrRemoveBuilding(BuildingType.Lumberjack, LegendaryBuildingType.NONE, -3);
            cards.AddOrRemoveExtra(ExtraCardType.RemoveFeature, -5);
            Assert.Equal(LegendaryBuildingType.Type1, buildings.Single().legendaryBuildingType);
            Assert.Empty(cards);
        }

        [Fact]
        public void NegativeCountsAddNoStack()
        {
            // Adding -1 or 0 to an empty list creates nothing; the helpers return the list, so
            // calls can be chained.
            List<BuildingStack> buildings = new List<BuildingStack>().AddOrRemoveBuilding(BuildingType.Well, LegendaryBuildingType.NONE, -1);
            List<CardStack> cards = new List<CardStack>().AddOrRemoveExtra(ExtraCardType.TerraformUp, 0);

            Assert.Empty(buildings);
            Assert.Empty(cards);
        }

        [Fact]
        public void SetReplacesTheCountAndZeroRemoves()
        {
            List<BuildingStack> buildings = new List<BuildingStack>().SetBuilding(BuildingType.Well, LegendaryBuildingType.NONE, 2);
            // Set replaces the count (5, not 7), and setting 0 removes the stack.
            buildings.SetBuilding(BuildingType.Well, LegendaryBuildingType.NONE, 5);
            List<CardStack> cards = new List<CardStack>().SetExtra(ExtraCardType.TerraformUp, 4).SetExtra(ExtraCardType.TerraformDown, 1);
            cards.SetExtra(ExtraCardType.TerraformUp, 0);

            Assert.Equal(5, buildings.Single().count);
            Assert.Equal(ExtraCardType.TerraformDown, cards.Single().cardType);
            Assert.Empty(buildings.SetBuilding(BuildingType.Well, LegendaryBuildingType.NONE, 0));
        }

        [Fact]
        public void StacksCountUpAndPrintTheirBasics()
        {
            // The basic string gives the type's number (17 for Well, 10 for TerraformUp), the
            // count, and a flag that prints True for the card stack built with true; IncreaseCount
            // returns the stack, so calls chain.
            Assert.Equal("17 3 False", new BuildingStack(BuildingType.Well, LegendaryBuildingType.NONE, 1).IncreaseCount(2).ToBasicString());
            Assert.Equal("10 2 True", new CardStack(ExtraCardType.TerraformUp, true).IncreaseCount().ToBasicString());
        }
    }
}
