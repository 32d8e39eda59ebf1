/*
 * Adapts a Java IEnumeration to .NET enumeration, either yielding its elements lazily or copying
 * them into a typed list.
 */
using System.Collections;
using System.Collections.Generic;
using Java.Util;

namespace AndroidUtilities.Extensions
{
    public static class JavaEnumerationExtension
    {
        /// <summary>
        /// Iterating consumes the underlying enumeration, so a second pass over the same
        /// IEnumeration yields nothing.
        /// </summary>
        public static IEnumerable AsEnumerable(this IEnumeration iterator)
        {
            while (iterator.HasMoreElements)
                yield return iterator.NextElement();
        }

        public static List<T> ToList<T>(this IEnumeration list) where T : class
        {
            var items = new List<T>();

            foreach (var e in list.AsEnumerable())
            {
                // The "as" cast stores null for any element that is not a T instead of throwing,
                // so the list length equals the element count.
                items.Add(e as T);
            }

            return items;
        }
    }
}
