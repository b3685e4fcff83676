// Replacement for the MyBox package (not served by any registry here): the inspector attributes and the string
// helper that TerraScape's configs use.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace MyBox
{
    // Shows a field greyed out in the inspector.
    [AttributeUsage(AttributeTargets.Field)]
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }

    // Shows a field in the inspector only while another field, or a method, gives the values it names.
    [AttributeUsage(AttributeTargets.Field)]
    public class ConditionalFieldAttribute : PropertyAttribute
    {
        public readonly string[] fieldsToCheck;
        public readonly bool[] inverse;
        public readonly object[] compareValues;
        public readonly bool useMethod;
        public readonly string method;

        public ConditionalFieldAttribute(string fieldToCheck, bool inverse = false, params object[] compareValues)
            : this(new[] { fieldToCheck }, new[] { inverse }, compareValues)
        {
        }

        public ConditionalFieldAttribute(string[] fieldsToCheck, bool[] inverse = null, params object[] compareValues)
        {
            this.fieldsToCheck = fieldsToCheck;
            this.inverse = inverse;
            this.compareValues = compareValues;
        }

        public ConditionalFieldAttribute(bool useMethod, string method, bool inverse = false)
        {
            this.useMethod = useMethod;
            this.method = method;
            this.inverse = new[] { inverse };
        }
    }

    public static class MyString
    {
        // "-" and "_" become spaces, each word is title-cased, and the spaces go: "berry_bushes" gives "BerryBushes".
        public static string ToCamelCase(this string value)
        {
            string spaced = value.Replace('-', ' ').Replace('_', ' ');
            return string.Concat(spaced.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(word => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(word)));
        }
    }
}
