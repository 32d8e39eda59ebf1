/*
 * Returns the value stored under a key and adds the given value only when the key is absent, so an
 * existing entry is never overwritten.
 */
using System.Collections.Generic;

namespace NorvoNex.Extensions
{
    public static class DictionaryExtensions
    {
        public static TValue AddOrGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }

            return dictionary[key];
        }
    }
}
