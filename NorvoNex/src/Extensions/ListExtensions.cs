/*
 * These are the List counterparts of the queue helpers: a bulk add that ignores a null source, an
 * add that returns its item, and a find-or-create.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorvoNex.Extensions
{
    public static class ListExtensions
    {
        public static List<T> AddRangeSafe<T>(this List<T> list, IEnumerable<T> collection)
        {
            if (collection != null)
            {
                list.AddRange(collection);
            }

            return list;
        }

        public static T AddAndGet<T>(this IList<T> list, T value)
        {
            list.Add(value);
            return value;
        }

        public static T AddNewOrGet<T>(this IList<T> list, Func<T, bool> predicate = null) where T : new()
        {
            // Without a predicate nothing is searched, so for a reference type a new T is always
            // created and added.
            T o = predicate != null ? list.FirstOrDefault(predicate) : default(T);

            if (o == null)
            {
                o = new T();
                list.AddAndGet(o);
            }

            return o;
        }
    }
}
