using System;
using System.ComponentModel;
using System.Linq;

namespace NorvoNex.Extensions
{
    public static class EnumExtensions
    {
        public static string Description(this Enum value)
        {
            Type type = value.GetType();
            // For a combined flags value or an undefined number the name has no field, so the
            // text of the value itself is returned.
            object[] attributes = type.GetField(value.ToString())?.GetCustomAttributes(typeof(DescriptionAttribute), false) ?? new object[0];
            if (!attributes.Any())
            {
                return value.ToString();
            }

            return ((DescriptionAttribute)attributes.ElementAt(0)).Description;
        }
    }
}
