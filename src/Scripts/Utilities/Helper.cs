using System;
using System.Text;

namespace TerraScape.Utilities
{
    public static class Helper
    {
        public const string tooltipAppendix = "_tooltip";
        public const string indentationString = "  ";

        /// <summary>
        /// Random int from min up to, but without, max: fit to index an array of max elements.
        /// </summary>
        public static int RandomRange(int min, int max) => UnityEngine.Random.Range(min, max);

        public static float RandomRange(float min, float max) => UnityEngine.Random.Range(min, max);

        /// <summary>
        /// The loca ID of an enum value: its type and value names, lower case (e.g. "hexcellbiome_grass").
        /// </summary>
        public static string ToLocaId(Enum value) => (value.GetType().Name + "_" + value).ToLowerInvariant();

        public static string ToTooltipLocaId(Enum value) => ToLocaId(value) + tooltipAppendix;

        public static string GetIndentationStr(int indentation)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < indentation; i++)
            {
                builder.Append(indentationString);
            }
            return builder.ToString();
        }
    }
}
