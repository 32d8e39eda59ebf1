/*
 * Converts an int to a nullable enum of type T and yields null when IntUtilities rejects the
 * value.
 */
using System;
using NorvoNex.Utilities;

namespace NorvoNex.Extensions
{
    public static class IntExtentions
    {
        public static T? ToEnum<T>(this int i) where T : struct
        {
            Enum e = IntUtilities.IntToEnum(typeof(T), i);
            if (e != null)
            {
                return (T)(object)e;
            }

            return null;
        }
    }
}
