/*
 * Holds twelve colors for a notice effect: a vignette, five lens flare sizes from XL to XS, two
 * glows, two spike colors, and the inner and outer rings.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct NoticeColors
    {
        public Color colorVignette;
        public Color colorLenseFlareXL;
        public Color colorLenseFlareL;
        public Color colorLenseFlareM;
        public Color colorLenseFlareS;
        public Color colorLenseFlareXS;
        public Color colorGlowBack;
        public Color colorGlowInside;
        public Color colorSpikes;
        public Color colorSpikes2;
        public Color colorInnerRing;
        public Color colorOuterRing;
    }
}
