/*
 * Asset listing the localisation replacement tags, plus an inspector-read-only list of tag types,
 * and finding a tag by its type.
 */
using System.Collections.Generic;
using MyBox;
using UnityEngine;

namespace TerraScape.Configs
{
    [CreateAssetMenu(fileName = "Loca Tags", menuName = "TerraScape/Loca/LocaTags", order = 1)]
    public class LocaTagsDefinition : ScriptableObject
    {
        [SerializeField]
        private List<LocaReplacementTag> replacementTags = new List<LocaReplacementTag>();

        [ReadOnly, SerializeField]
        private List<LocaTagType> allTypes = new List<LocaTagType>();

        public List<LocaReplacementTag> GetAllReplacementTags() => replacementTags;

        public List<LocaTagType> GetAllTagTypes() => allTypes;

        /// <summary>
        /// Linear scan returning the first tag with the given type, so a type listed twice resolves
        /// to the earlier entry; null when absent.
        /// </summary>
        public LocaReplacementTag GetLocaReplacementTagByType(LocaTagType type)
        {
            for (int i = 0; i < replacementTags.Count; i++)
            {
                if (replacementTags[i].Type == type)
                    return replacementTags[i];
            }

            return null;
        }
    }
}
