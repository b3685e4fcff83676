/*
 * Maps cursor types to icons for two cursor modes. Hardware cursors are set through Unity's Cursor
 * API with a texture and hotspot, and the virtual cursor is drawn by assigning a sprite to a UI
 * Image. Each setter uses the first entry of the requested type in its list and leaves the cursor
 * as it is when there is no such entry. OnValidate only relabels entries for the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Game Cursors", menuName = "TerraScape/GameCursorsConfig", order = 1)]
    public class GameCursorIcons : ScriptableObject
    {
        [SerializeField] private List<HardWareCursorIcon> hardWareCursorIcons = new List<HardWareCursorIcon>();
        [SerializeField] private List<VirtualCursorIcon> virtualCursorIcons = new List<VirtualCursorIcon>();

        /// <summary>
        /// Requesting None changes the cursor only if some entry is configured with that type.
        /// </summary>
        public enum CursorType
        {
            None,
            Default,
            Drag
        }

        [System.Serializable]
        private class HardWareCursorIcon
        {
            public Texture2D icon;
            public string name = string.Empty;
            public CursorType cursorType = CursorType.Default;
            public Vector2 cursorHotSpot = Vector2.zero;
        }

        [System.Serializable]
        private class VirtualCursorIcon
        {
            public UnityEngine.Sprite icon;
            public string name = string.Empty;
            public CursorType cursorType = CursorType.Default;
        }

        #region Cursor Switching

        public void SetHardwareCursor(CursorType cursorType)
        {
            HardWareCursorIcon hWCursorIcon = GetHardWareCursorIcon(cursorType);
            if (hWCursorIcon == null)
            {
                return;
            }

            // The hotspot is the point in the texture that acts as the click position.
            // CursorMode.Auto lets Unity use a hardware cursor where the platform supports one and
            // a software cursor otherwise.
            Cursor.SetCursor(hWCursorIcon.icon, hWCursorIcon.cursorHotSpot, CursorMode.Auto);
        }

        private HardWareCursorIcon GetHardWareCursorIcon(CursorType cursorType)
        {
            for (int i = 0; i < hardWareCursorIcons.Count; i++)
            {
                if (hardWareCursorIcons[i].cursorType == cursorType)
                    return hardWareCursorIcons[i];
            }

            return null;
        }

        /// <summary>
        /// The caller supplies the Image that renders the virtual cursor, and only its sprite is
        /// changed.
        /// </summary>
        public void SetVirtualCursor(CursorType cursorType, Image cursorImage)
        {
            VirtualCursorIcon cursorIcon = GetVirtualCursorIcon(cursorType);
            if (cursorIcon != null)
            {
                cursorImage.sprite = cursorIcon.icon;
            }
        }

        private VirtualCursorIcon GetVirtualCursorIcon(CursorType cursorType)
        {
            for (int i = 0; i < virtualCursorIcons.Count; i++)
            {
                if (virtualCursorIcons[i].cursorType == cursorType)
                    return virtualCursorIcons[i];
            }

            return null;
        }

        #endregion

        #region Editor

        /// <summary>
        /// Labels each entry with its type and icon name, so type Drag with a texture named hand
        /// becomes "Drag hand". Entries without an icon keep their old name.
        /// </summary>
        void OnValidate()
        {
            for (int i = 0; i < hardWareCursorIcons.Count; i++)
            {
                if (hardWareCursorIcons[i].icon != null)
                {
                    hardWareCursorIcons[i].name = hardWareCursorIcons[i].cursorType.ToString() + " " +
                                                  hardWareCursorIcons[i].icon.name;
                }
            }

            for (int i = 0; i < virtualCursorIcons.Count; i++)
            {
                if (virtualCursorIcons[i].icon != null)
                {
                    virtualCursorIcons[i].name = virtualCursorIcons[i].cursorType.ToString() + " " +
                                                 virtualCursorIcons[i].icon.name;
                }
            }
        }

        #endregion
    }
}
