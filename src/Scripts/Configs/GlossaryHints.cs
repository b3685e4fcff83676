/*
 * Keeps a designer-filled list of glossary hints in an asset and finds one by its title loca key
 * with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "GlossaryHints", menuName = "TerraScape/Configs/GlossaryHints", order = 1)]
    public class GlossaryHints : ScriptableObject
    {
        [SerializeField]
        private List<GlossaryHint> glossaryHints = new List<GlossaryHint>();

        public List<GlossaryHint> GetGlossaryHints() => glossaryHints;

        /// <summary>
        /// Returns the first hint whose title loca equals the key exactly, case included; an empty
        /// key, hints without a title, or no match all lead to null.
        /// </summary>
        public GlossaryHint? GetGlossaryHintByTitleLoca(string titleLoca)
        {
            if (!string.IsNullOrEmpty(titleLoca))
            {
                foreach (var hint in glossaryHints)
                {
                    if (!string.IsNullOrEmpty(hint.hintTitleLoca) && hint.hintTitleLoca.Equals(titleLoca))
                        return hint;
                }
            }

            return null;
        }

    }
}
