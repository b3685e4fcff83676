/*
 * Checks the interface configs after loading each one from inline JSON through Host.Load: map
 * markers and their colours, loading screens chosen by scene and game mode, input icons found by
 * control path and device, and cursor icons applied to Unity's global cursor or to a UI Image.
 * Unity objects that the JSON refers to are created first, so that Host.Ref can write their
 * instance IDs into it. Each test then queries the loaded asset and checks the lookups that
 * succeed, fall back or give null.
 */
using System.Reflection;
using TerraScape.Utilities;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace TerraScape.Configs.Tests
{
    // Markers, loading screens, input and cursor icons.
    public class InterfaceTests
    {
        [Fact]
        public void MarkersAndMarkerColoursByType()
        {
            // The simple marker's loca has spaces on both sides, and the asserts expect them
            // trimmed before "_tooltip" is appended. The ping is a separate field, not an entry in
            // the marker list.
            Markers markers = Host.Load<Markers>("""
            {
              "mapMarkers": [ { "markerName": "Simple", "markerLoca": " marker_simple ", "markerType": 1 }, { "markerName": "Wide", "markerType": 3, "markerRange": 2 } ],
              "mapMarkerColors": [ { "mapMarkerColorType": 1, "meshColor": { "r": 0, "g": 0, "b": 1, "a": 1 } }, { "mapMarkerColorType": 0 } ],
              "mapPing": { "markerLoca": "ping" }
            }
            """);

            Assert.Equal(2, markers.GetMarkerByType(MapMarkerType.Range2).MarkerRange);
            // Ping has no entry in mapMarkers, so the type lookup returns null even though mapPing
            // is set.
            Assert.Null(markers.GetMarkerByType(MapMarkerType.Ping));
            Assert.Equal("marker_simple_tooltip", markers.GetMarkerByType(MapMarkerType.Simple).TooltipLoca);
            Assert.Equal("marker_simple_tooltip", markers.GetMarkerByType(MapMarkerType.Simple).TooltipLocaCached);
            Assert.Equal(new Color(0f, 0f, 1f, 1f), markers.GetMapMarkerColorByType(MapMarkerColorType.blue)?.meshColor);
            // The list does contain an entry of the NONE colour type, yet the lookup for NONE
            // still gives null; red has no entry at all.
            Assert.Null(markers.GetMapMarkerColorByType(MapMarkerColorType.NONE));
            Assert.Null(markers.GetMapMarkerColorByType(MapMarkerColorType.red));
            // The JSON for mapPing sets no ground type, so All is the value the asset starts with.
            Assert.Equal(GroundType.All, markers.MapPing.GroundType);
        }

        /// <summary>
        /// Cast from 1 to match the "scene": 1 entries in the JSON below.
        /// </summary>
        private static readonly SceneLoader.Scene Game = (SceneLoader.Scene)1;

        [Fact]
        public void LoadingScreensBySceneAndModeFallingBackToNone()
        {
            GameObject prefab = new GameObject("Loading");
            Sprite background = new Sprite();
            LoadingScreens loadingScreens = Host.Load<LoadingScreens>($$"""
            {
              "loadingScreenPrefab": {{Host.Ref(prefab)}},
              "loadingScreenConfigs": [
                { "name": "Default", "scene": 0, "descriptionLocaIDs": [ "tip_default" ], "backgrounds": [ {{Host.Ref(background)}} ] },
                { "name": "Puzzle", "scene": 1, "gameModeName": "Puzzle", "descriptionLocaIDs": [ "tip_puzzle" ] }
              ]
            }
            """);

            // The prefab is instantiated, so the result is a new "(Clone)" object rather than the
            // prefab. The Puzzle config lists no backgrounds, which leaves the image null.
            GameObject instance = loadingScreens.CreateLoadingScreen(Game, "Puzzle", out string description, out Sprite image);
            Assert.Equal("Loading(Clone)", instance.name);
            Assert.NotSame(prefab, instance);
            Assert.Equal("tip_puzzle", description);
            Assert.Null(image);

            // No config has the mode "Scape", so the scene-0 entry is used as the default and
            // supplies its tip and its background.
            loadingScreens.CreateLoadingScreen(Game, "Scape", out description, out image);
            Assert.Equal("tip_default", description);
            Assert.Same(background, image);
            Assert.Equal(Game, loadingScreens.GetLoadingScreenConfig(Game, "Puzzle").GetScene);
            // An empty mode matches no scene-1 entry either and also lands on the scene-0 default,
            // whose scene reads as NONE.
            Assert.Equal(SceneLoader.Scene.NONE, loadingScreens.GetLoadingScreenConfig(Game, "").GetScene);

            // Without a scene-0 entry there is no default, so an unmatched mode gives null.
            LoadingScreens withoutDefault = Host.Load<LoadingScreens>("""{ "loadingScreenConfigs": [ { "scene": 1, "gameModeName": "Puzzle" } ] }""");
            Assert.Null(withoutDefault.GetLoadingScreenConfig(Game, "Scape"));
        }

        [Fact]
        public void ALoadingScreenWithoutDescriptionsGivesAnEmptyOne()
        {
            LoadingScreens loadingScreens = Host.Load<LoadingScreens>("""{ "loadingScreenConfigs": [ { "scene": 0 } ] }""");

            // A config with no description list returns an empty string rather than null.
            Assert.Equal(string.Empty, loadingScreens.GetLoadingScreenConfig(Game, "").GetRandomDescriptionLocaID());
        }

        [Fact]
        public void InputIconsByControlPathAndDevice()
        {
            Sprite key = new Sprite();
            InputIcons inputIcons = Host.Load<InputIcons>($$"""
            {
              "inputActions": [ {
                "controlPath": "<Keyboard>/r",
                "devices": [
                  { "deviceType": "Keyboard", "icon": {{Host.Ref(key)}}, "spriteAtlasName": "keys", "spriteIconName": "r" },
                  { "deviceType": "Gamepad", "spriteAtlasName": "pad" }
                ]
              } ]
            }
            """);

            Assert.True(inputIcons.GetInputActionData("<Keyboard>/r").IsControl("<Keyboard>/r"));
            Assert.Null(inputIcons.GetInputActionData("<Keyboard>/t"));
            Assert.Same(key, inputIcons.GetIcon("Keyboard", "<Keyboard>/r"));
            // A device type that has no entry under the control path gives null, and so does an
            // unknown path.
            Assert.Null(inputIcons.GetIcon("Mouse", "<Keyboard>/r"));
            Assert.Null(inputIcons.GetIcon("Keyboard", "<Keyboard>/t"));
            // SpriteData joins the atlas name and the icon name into a rich-text sprite tag. The
            // gamepad entry has no icon name and gets null.
            Assert.Equal("<sprite=\"keys\" name=\"r\">", inputIcons.SpriteData("Keyboard", "<Keyboard>/r"));
            Assert.Null(inputIcons.SpriteData("Gamepad", "<Keyboard>/r"));
            Assert.Null(inputIcons.SpriteData("Keyboard", "<Keyboard>/t"));
        }

        [Fact]
        public void CursorsAreSetForACursorType()
        {
            Texture2D drag = new Texture2D(1, 1) { name = "hand" };
            Sprite arrow = new Sprite { name = "arrow" };
            GameCursorIcons cursors = Host.Load<GameCursorIcons>($$"""
            {
              "hardWareCursorIcons": [ { "icon": {{Host.Ref(drag)}}, "cursorType": 2, "cursorHotSpot": { "x": 3, "y": 4 } } ],
              "virtualCursorIcons": [ { "icon": {{Host.Ref(arrow)}}, "cursorType": 1 } ]
            }
            """);
            Image image = new GameObject("Cursor").AddComponent<Image>();

            // Each cursor kind gets two calls, one for each cursor type. The asserts expect the
            // texture, hotspot and sprite from the JSON entries to still be in place after both
            // calls.
            cursors.SetHardwareCursor(GameCursorIcons.CursorType.Drag);
            cursors.SetHardwareCursor(GameCursorIcons.CursorType.Default);
            cursors.SetVirtualCursor(GameCursorIcons.CursorType.Default, image);
            cursors.SetVirtualCursor(GameCursorIcons.CursorType.Drag, image);

            Assert.Same(drag, Cursor.texture);
            Assert.Equal(new Vector2(3f, 4f), Cursor.hotspot);
            Assert.Equal(CursorMode.Auto, Cursor.cursorMode);
            Assert.Same(arrow, image.sprite);
        }

        [Fact]
        public void OnValidateNamesCursorIcons()
        {
            Texture2D drag = new Texture2D(1, 1) { name = "hand" };
            GameCursorIcons cursors = Host.Load<GameCursorIcons>($$"""
            { "hardWareCursorIcons": [ { "icon": {{Host.Ref(drag)}}, "cursorType": 2 }, { "name": "none" } ] }
            """);
            // OnValidate renames each entry from its cursor type and its texture name; an entry
            // with no icon keeps the name it already had.
            Host.Validate(cursors);

            // The list is private, so it is read by reflection, and the public name field of each
            // element is read the same way.
            var icons = (System.Collections.IList)typeof(GameCursorIcons).GetField("hardWareCursorIcons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cursors);
            string Name(int i) => (string)icons[i].GetType().GetField("name").GetValue(icons[i]);
            Assert.Equal("Drag hand", Name(0));
            Assert.Equal("none", Name(1));
        }
    }
}
