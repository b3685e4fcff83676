/*
 * Maps input control paths to per-device icons and rich-text sprite tags. InputIcons turns its
 * serialized array into a dictionary keyed by control path the first time a lookup runs. GetIcon
 * and SpriteData then resolve the path to an InputActionData and ask it for the entry of the given
 * device type, which scans its DeviceData array. Each step returns null when nothing matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "InputIcons", menuName = "TerraScape/Configs/Input Icons", order = 3)]
    public class InputIcons : ScriptableObject
    {
        [SerializeField]
        private InputActionData[] inputActions;

        /// <summary>
        /// Starts null and is filled by GetInputActionData on first use; once it exists, later
        /// changes to inputActions are not reflected in it.
        /// </summary>
        [SerializeField]
        private Dictionary<string, InputActionData> inputActionTable;

        

        /// <summary>
        /// Precondition: every control path in inputActions is distinct and non-null, since
        /// Dictionary.Add throws on a repeated or null key while the table is built; a null
        /// controlPath argument makes TryGetValue throw as well.
        /// </summary>
        public InputActionData GetInputActionData(string controlPath)
        {
            if (inputActionTable == null)
            {
                inputActionTable = new Dictionary<string, InputActionData>();
                for (int i = 0; i < inputActions.Length; i++)
                    inputActionTable.Add(inputActions[i].ControlPath, inputActions[i]);
            }

            if (inputActionTable.TryGetValue(controlPath, out InputActionData data))
                return data;

            return null;
        }

        public Sprite GetIcon(string deviceType, string controlPath)
        {
            var actionData = GetInputActionData(controlPath);
            if (actionData != null)
                return actionData.GetIcon(deviceType);
            return null;
        }

        public string SpriteData(string deviceType, string controlPath)
        {
            var actionData = GetInputActionData(controlPath);
            if (actionData != null)
                return actionData.GetSpriteData(deviceType);
            return null;
        }
    }

    [Serializable]
    public class InputActionData
    {
        [SerializeField]
        private string controlPath = string.Empty;

        public string ControlPath => controlPath;

        public bool IsControl(string path) => controlPath == path;


        [SerializeField]
        private DeviceData[] devices;

        /// <summary>
        /// Returns the icon of the first device entry whose type equals the argument, or null when
        /// none does.
        /// </summary>
        public Sprite GetIcon(string deviceType)
        {
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].IsDeviceType(deviceType))
                    return devices[i].GetIcon();
            }

            return null;
        }

        public string GetSpriteData(string deviceType)
        {
            for (int i = 0; i < devices.Length; i++)
            {
                if (devices[i].IsDeviceType(deviceType))
                    return devices[i].GetSpriteData();
            }

            return null;
        }
        
        [Serializable]
        private class DeviceData
        {
            [SerializeField]
            private string deviceType = string.Empty;

            [SerializeField]
            private Sprite icon;

            [SerializeField]
            private string spriteAtlasName;

            [SerializeField]
            private string spriteIconName;

            public bool IsDeviceType(string deviceType) => this.deviceType == deviceType;

            public Sprite GetIcon() => icon;

            /// <summary>
            /// Gives a tag like &lt;sprite="Atlas" name="Icon"&gt; only when both names are set,
            /// otherwise null.
            /// </summary>
            public string GetSpriteData()
            {
                if (!string.IsNullOrEmpty(spriteAtlasName) && !string.IsNullOrEmpty(spriteIconName))
                    return $"<sprite=\"{spriteAtlasName}\" name=\"{spriteIconName}\">";
                return null;
            }
        }
    }
}
