/*
 * Turns an int into a boxed value of an enum type: a defined value always converts, an undefined
 * one converts only for a [Flags] enum, and any other value yields null.
 */
using System;
using System.Reflection;

namespace NorvoNex.Utilities
{
    public class IntUtilities
    {
        public static Enum IntToEnum(Type T, int i)
        {
            Enum o = null;
            if (Enum.IsDefined(T, i))
            {
                o = (Enum)Enum.ToObject(T, i);
            }
            else
            {
                FlagsAttribute flags = T.GetTypeInfo().GetCustomAttribute<FlagsAttribute>();
                if (flags != null)
                {
                    o = (Enum)Enum.ToObject(T, i);
                }
            }

            return o;
        }
    }
}
