/*
 * A serializable pair of strings for a hint's title and its text.
 */
using System;
using UnityEngine;

namespace TerraScape.Configs
{
    [Serializable]
    public struct GlossaryHint
    {
        public string hintTitleLoca;
        public string hintTextLoca;
    }
}
