/*
 * Defines tier types, TierNONE then Tier1 to Tier20 with implicit values 0 to 20, and a
 * serializable Tier record that exposes its inspector fields through read-only properties. Tier is
 * a plain class, so Unity does not call its OnValidate; Tiers.OnValidate calls it for each entry.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public enum TierType
    {
        TierNONE,
        Tier1,
        Tier2,
        Tier3,
        Tier4,
        Tier5,
        Tier6,
        Tier7,
        Tier8,
        Tier9,
        Tier10,
        Tier11,
        Tier12,
        Tier13,
        Tier14,
        Tier15,
        Tier16,
        Tier17,
        Tier18,
        Tier19,
        Tier20,
    }

    [Serializable]
    public class Tier
    {
        /// <summary>
        /// tierName is overwritten from tierType on every validation, so an edit to it in the
        /// inspector does not last.
        /// </summary>
        [SerializeField] private string tierName = "";
        /// <summary>
        /// A Tier built by its initializers starts at Tier1, not TierNONE.
        /// </summary>
        [SerializeField] private TierType tierType = TierType.Tier1;
        [SerializeField] private string tierLoca = "";
        [SerializeField] private string tierDescriptionLoca = "";

        [SerializeField] private Sprite icon = null;
        [SerializeField] private Sprite backgroundIcon = null;
        [SerializeField] private Sprite iconSmall = null;

        [SerializeField] private Color backgroundColor;

        [SerializeField] private Color progressBarColor1;
        [SerializeField] private Color progressBarColor2;

        [SerializeField] private NoticeColors noticeColors = new();
        [SerializeField] private int reward = 0;

        public string TierName => tierName;
        public TierType TierType => tierType;
        public string TierLoca => tierLoca;
        public string TierDescriptionLoca => tierDescriptionLoca;
        public Sprite Icon => icon;
        public Sprite BackgroundIcon => backgroundIcon;
        public Sprite IconSmall => iconSmall;
        public Color BackgroundColor => backgroundColor;
        public Color ProgressBarColor1 => progressBarColor1;
        public Color ProgressBarColor2 => progressBarColor2;
        public NoticeColors NoticeColors => noticeColors;
        public int Reward => reward;

        public void OnValidate()
        {
            // The name becomes the enum member's name, so Tier3 gives "Tier3"; a value with no
            // matching member would give its number as text.
            tierName = $"{TierType}";
        }
    }
}
