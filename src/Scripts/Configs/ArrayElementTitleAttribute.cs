using UnityEngine;

namespace TerraScape.Configs
{
    /// <summary>
    /// Titles each element of a list in the inspector with the values of the fields it names.
    /// </summary>
    public class ArrayElementTitleAttribute : PropertyAttribute
    {
        public string[] varNames;
        public string seperator = " | ";
        public string seperator1 = " | ";

        public ArrayElementTitleAttribute(params string[] varNames)
        {
            this.varNames = varNames;
        }
    }
}
