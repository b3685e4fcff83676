/*
 * Declares two plain enums, one of tag categories and one of text styles, with no logic of their
 * own.
 */
using UnityEngine;

namespace TerraScape.Configs
{
    public enum LocaTagType
    {
        NONE,
        Deck,
        Building,
        Feature,
        Biome,
        Points,
        Player,
        Card,
        Ranking,
        Level,
        Status,
        Amount,
        X,
        FreePlayMode,
        ChallengeMode,
        ScenarioMode,
        BuildingPointsQuality,
        Tier,
        MergedBuilding,
        ExtraCard,
        Keybind,

        /// <summary>
        /// NONE through Keybind have implicit values 0 to 20, so inserting a member shifts every
        /// later value; Nesting is pinned at 100 and does not move.
        /// </summary>
        Nesting = 100,
    }

    public enum LocaStyleType
    {
        Bold,
        Italic,
        Colon,
        Color,
        Underline,
        Strikethrough,
        UpperCase,
        LowerCase,
    }
}
