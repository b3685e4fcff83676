/*
 * Declares two stat enums: per-game stats with implicit values starting at GameDuration 0, and
 * global stats with explicit values from None at 0 to 12.
 */
namespace TerraScape.Configs
{
    public enum GameStatType
    {
        /// <summary>
        /// Values follow declaration order, so inserting a member shifts every later one and
        /// changes what RewardXP and LeaderboardStat entries stored as ints refer to.
        /// </summary>
        GameDuration,
        KeepLevel,
        BuildingCount,
        MostPointsBuilding,
        DecksDrawnTotal,
        MostDrawnDeck,
        MostPointsDeck,
        MergedBuildings,
        BuildingRatingCount,
        AreaCoverage,
        AverageBuildingRating,
        MostPointsBuildingType,
        ExtraCards,
        MostBuiltBuilding,
        BronzeRatings,
        SilverRatings,
        GoldRatings,
        DiamondRatings
    }

    public enum GlobalStatType
    {
        None = 0,
        GoldMedalsTerras = 1,
        GoldMedalsPuzzle = 2,
        PlayedSpecialCards = 3,
        KeepUpgrades = 4,
        TotalScoreScapeMode = 5,
        PlacedGoldBuildings = 6,
        MergedBuildings = 7,
        BuiltBuildings = 8,
        DemolishedBuildings = 9,
        DemolishedFeatures = 10,
        HighscoreGoldMedalsTerras = 11,
        HighscoreGoldMedalsPuzzle = 12
    }
}
