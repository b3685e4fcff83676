using System;
using System.Collections.Generic;

namespace TerraScape.Utilities
{
    public static class ExtensionMethods
    {
        public static T GetRandomObjectFromList<T>(this List<T> list)
        {
            return list[Helper.RandomRange(0, list.Count)];
        }

        /// <summary>
        /// True for an enum at its 0 value (NONE, DEFAULT, Default).
        /// </summary>
        public static bool IsNotSet(this Enum value)
        {
            return Convert.ToInt64(value) == 0;
        }

        /// <summary>
        /// Pads the string with spaces up to the width.
        /// </summary>
        public static string ExtendWidth(this string value, int width)
        {
            return value.PadRight(width);
        }
    }
}
