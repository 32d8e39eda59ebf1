/*
 * Parses strings into value types through the TypeDescriptor converter for T and returns a
 * caller-supplied default whenever the conversion throws.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace NorvoNex.Extensions
{
    public static class StringExtensions
    {
        public static T ToType<T>(this string s, T defaultValue) where T : struct
        {
            // This overload uses the invariant culture, and the default passed in is never null,
            // so Value always has something to read; for example "12".ToType(0) gives 12 and
            // "abc".ToType(0) gives 0.
            return s.ToType(CultureInfo.InvariantCulture, (T?)defaultValue).Value;
        }

        public static T? ToType<T>(this string s, CultureInfo cultureInfo, T? defaultValue) where T : struct
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            if (converter != null)
            {
                try
                {
                    return (T)converter.ConvertFromString(null, cultureInfo, s);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return defaultValue;
        }
    }
}
