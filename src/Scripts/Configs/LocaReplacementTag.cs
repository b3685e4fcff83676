/*
 * Serializable description of one localisation replacement tag: its display name, bracketed tag
 * text, loca ID, dynamic flag, tag type, style list and color, with Reset returning all of them to
 * their defaults.
 */
using System.Collections.Generic;
using MyBox;
using UnityEngine;

namespace TerraScape.Configs
{
    [System.Serializable()]
    public class LocaReplacementTag
    {
        [SerializeField, ReadOnly]
        private string name = string.Empty;

        public string Name
        {
            get => name;
            set => name = value;
        }
        
        [SerializeField]
        private string replacementTag = string.Empty;

        /// <summary>
        /// The getter adds brackets and the setter stores the raw text, so setting "NAME" reads
        /// back as "[NAME]"; writing the getter's result back would store "[NAME]" and read as
        /// "[[NAME]]".
        /// </summary>
        public string ReplacementTag
        {
            get => "[" + replacementTag + "]";
            set => replacementTag = value;
        }
    
        [SerializeField, ConditionalField(nameof(isDynamic), true)]
        private string locaID = string.Empty;
    
        public string LocaID => locaID;

        [SerializeField]
        private bool isDynamic = false;

        public bool IsDynamic => isDynamic;
        
        [SerializeField]
        private LocaTagType type;

        public LocaTagType Type => type;
    
        [SerializeField]
        private List<LocaStyleType> styles = new List<LocaStyleType>();

        public List<LocaStyleType> Styles => styles;
    
        [SerializeField]
        private Color color = Color.white;

        public Color Color => color;

        /// <summary>
        /// Assigns a new styles list instead of clearing the old one, so code holding the previous
        /// list keeps its items.
        /// </summary>
        public void Reset()
        {
            name = string.Empty;
            type = LocaTagType.NONE;
            replacementTag = string.Empty;
            locaID = string.Empty;
            styles = new List<LocaStyleType>();
            color = Color.white;
            isDynamic = false;
        }
    }
}
