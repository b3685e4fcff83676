/*
 * Covers several small config assets loaded from inline JSON. For Objectives it checks settings by
 * ID and name, add and remove, clean-up, icons and global stats. It also checks Hints, whose
 * validation takes name and ID from a GameEvent on the prefab, plus GlossaryHints,
 * LocaTagsDefinition and BuildingPreviewSettings. Each test builds its own instance, so AddSetting
 * or CleanUp in one test never affects another.
 */
using TerraScape.GameEvents;
using UnityEngine;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Objectives, hints, glossary, loca tags and preview settings.
    public class ObjectiveTests
    {
        private readonly GameObject buildPrefab = new GameObject("Build Quest");
        private readonly Sprite exclamation = new Sprite();

        /// <summary>
        /// o1 has a prefab and o2 has none. The CleanUp test depends on this difference.
        /// </summary>
        private Objectives Load()
        {
            return Host.Load<Objectives>($$"""
            {
              "completedVolume": 0.6,
              "objectiveIconSettings": [ { "iconType": 1, "icon": {{Host.Ref(exclamation)}}, "name": "Exclamation" } ],
              "objectiveSettings": [
                { "name": "Build", "id": "o1", "prefab": {{Host.Ref(buildPrefab)}} },
                { "name": "Orphan", "id": "o2" }
              ],
              "globalStats": [ { "name": "Gold", "statID": "g1", "globalStatType": 1 } ]
            }
            """);
        }

        /// <summary>
        /// Both ID lookups return null for an unknown ID. GetPrefab, GetName and GetID are read as
        /// properties.
        /// </summary>
        [Fact]
        public void ObjectiveSettingsByIdNameAndList()
        {
            Objectives objectives = Load();

            Assert.Same(buildPrefab, objectives.GetSettingByID("o1").GetPrefab);
            Assert.Null(objectives.GetSettingByID("o3"));
            Assert.Equal("Orphan", objectives.GetSettingFromListByID("o2").GetName);
            Assert.Null(objectives.GetSettingFromListByID("o3"));
            Assert.Equal("o1", objectives.GetSettingByName("Build").GetID);
            Assert.Null(objectives.GetSettingByName("Explore"));
            Assert.Equal(0.6f, objectives.GetCompletedVolume());
        }

        /// <summary>
        /// After AddSetting both lookups see the new setting. After RemoveSetting the count is back
        /// to the two loaded ones, and the ID lookup misses again.
        /// </summary>
        [Fact]
        public void SettingsAreAddedAndRemoved()
        {
            Objectives objectives = Load();
            GameEventSetting setting = new GameEventSetting();
            setting.SetBaseValues("Explore", "o3");

            Assert.Null(objectives.GetSettingByID("o3"));
            objectives.AddSetting(setting);
            Assert.Same(setting, objectives.GetSettingFromListByID("o3"));
            Assert.Same(setting, objectives.GetSettingByID("o3"));
            objectives.RemoveSetting(setting);
            Assert.Equal(2, objectives.GetAllSettings().Count);
            Assert.Null(objectives.GetSettingByID("o3"));
        }

        /// <summary>
        /// CleanUp removes only o2, which has no prefab, and returns true. A second call finds
        /// nothing to drop and returns false.
        /// </summary>
        [Fact]
        public void CleanUpDropsOnlyTheSettingsWithoutAPrefab()
        {
            Objectives objectives = Load();

            Assert.NotNull(objectives.GetSettingByID("o2"));
            Assert.True(objectives.CleanUp());
            Assert.Null(objectives.GetSettingByID("o2"));
            Assert.Equal("o1", Assert.Single(objectives.GetAllSettings()).GetID);
            Assert.False(objectives.CleanUp());
        }

        /// <summary>
        /// Tier has no icon entry, so both the icon and the setting come back null. iconColor is
        /// not in the JSON, yet it reads white. Removing the added stat by its ID leaves only the
        /// loaded Gold.
        /// </summary>
        [Fact]
        public void IconsAndGlobalStats()
        {
            Objectives objectives = Load();

            Assert.Same(exclamation, objectives.GetObjectiveIcon(Objectives.ObjectiveIconType.ExclamationMark));
            Assert.Null(objectives.GetObjectiveIcon(Objectives.ObjectiveIconType.Tier));
            Assert.Equal(Color.white, objectives.GetObjectiveIconSetting(Objectives.ObjectiveIconType.ExclamationMark).iconColor);
            Assert.Null(objectives.GetObjectiveIconSetting(Objectives.ObjectiveIconType.Tier));

            objectives.AddGlobalStat("Puzzle", "g2", GlobalStatType.GoldMedalsPuzzle);
            Assert.Equal("g2", objectives.GetGlobalStatByType(GlobalStatType.GoldMedalsPuzzle).StatID);
            objectives.RemoveGlobalStat("g2");
            Assert.Null(objectives.GetGlobalStatByType(GlobalStatType.GoldMedalsPuzzle));
            Assert.Equal("Gold", Assert.Single(objectives.GetAllGlobalStats()).Name);
        }

        /// <summary>
        /// The first hint has no name or ID, so validation copies them from the prefab's name and
        /// its GameEvent.ID. The plain prefab has no GameEvent, and that hint keeps its own values.
        /// The hint without a prefab stays listed under its ID, which makes three in all.
        /// </summary>
        [Fact]
        public void HintsTakeNameAndIdFromThePrefabsGameEvent()
        {
            GameObject hintPrefab = new GameObject("Hint Zoom");
            hintPrefab.AddComponent<GameEvent>().ID = "h-zoom";
            GameObject plainPrefab = new GameObject("Plain");
            GameObject tooltip = new GameObject("Tooltip");
            Hints hints = Host.Load<Hints>($$"""
            {
              "hintSettings": [ { "prefab": {{Host.Ref(hintPrefab)}} }, { "name": "kept", "id": "h-kept", "prefab": {{Host.Ref(plainPrefab)}} }, { "id": "h-none" } ],
              "hintTooltipPrefab": {{Host.Ref(tooltip)}}
            }
            """);
            Host.Validate(hints);

            Assert.Equal("Hint Zoom", hints.GetSettingByID("h-zoom").GetName);
            Assert.Equal("kept", hints.GetSettingByID("h-kept").GetName);
            Assert.NotNull(hints.GetSettingByID("h-none"));
            Assert.Null(hints.GetSettingByID("h-other"));
            Assert.Equal(3, hints.GetAllSettings().Count);
            Assert.Same(tooltip, hints.GetTooltipPrefab());
        }

        /// <summary>
        /// The lookup matches on the title loca. Passing an empty string or null returns null even
        /// though one entry has an empty title, and that entry still counts in the list of two.
        /// </summary>
        [Fact]
        public void GlossaryHintByTitleLoca()
        {
            GlossaryHints glossary = Host.Load<GlossaryHints>("""
            { "glossaryHints": [ { "hintTitleLoca": "", "hintTextLoca": "empty" }, { "hintTitleLoca": "glossary_keep", "hintTextLoca": "keep_text" } ] }
            """);

            Assert.Equal("keep_text", glossary.GetGlossaryHintByTitleLoca("glossary_keep")?.hintTextLoca);
            Assert.Null(glossary.GetGlossaryHintByTitleLoca(""));
            Assert.Null(glossary.GetGlossaryHintByTitleLoca(null));
            Assert.Null(glossary.GetGlossaryHintByTitleLoca("glossary_deck"));
            Assert.Equal(2, glossary.GetGlossaryHints().Count);
        }

        /// <summary>
        /// ReplacementTag wraps the stored tag in brackets, so "building" reads "[building]". Style
        /// 0 reads as Bold. Reset sets the type to NONE, clears the tag down to the bare brackets,
        /// and clears dynamic and styles, leaving the colour white.
        /// </summary>
        [Fact]
        public void LocaTagsByTypeAndReset()
        {
            LocaTagsDefinition locaTags = Host.Load<LocaTagsDefinition>("""
            {
              "replacementTags": [ { "name": "Building", "replacementTag": "building", "type": 2, "styles": [ 0 ], "isDynamic": true } ],
              "allTypes": [ 1, 2 ]
            }
            """);
            LocaReplacementTag building = locaTags.GetLocaReplacementTagByType(LocaTagType.Building);

            Assert.Equal("[building]", building.ReplacementTag);
            Assert.Equal(new[] { LocaStyleType.Bold }, building.Styles);
            Assert.Null(locaTags.GetLocaReplacementTagByType(LocaTagType.Deck));
            Assert.Equal(2, locaTags.GetAllTagTypes().Count);
            Assert.Single(locaTags.GetAllReplacementTags());

            building.Reset();
            Assert.Equal(LocaTagType.NONE, building.Type);
            Assert.Equal("[]", building.ReplacementTag);
            Assert.False(building.IsDynamic);
            Assert.Empty(building.Styles);
            Assert.Equal(Color.white, building.Color);
        }

        /// <summary>
        /// InfluenceDelay is drawn from x to y on each read. The 50-element array only sets the
        /// number of draws.
        /// </summary>
        [Fact]
        public void InfluenceDelayIsDrawnWithinItsRange()
        {
            BuildingPreviewSettings preview = Host.Load<BuildingPreviewSettings>("""{ "influenceDelayRange": { "x": 0.5, "y": 0.75 } }""");

            Assert.All(new int[50], _ => Assert.InRange(preview.InfluenceDelay, 0.5f, 0.75f));
        }
    }
}
