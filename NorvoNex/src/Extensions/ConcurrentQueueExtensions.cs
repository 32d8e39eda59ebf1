/*
 * Adds items to a ConcurrentQueue in three ways: a bulk enqueue that ignores a null source, an
 * enqueue that hands the item back, and a find-or-create that searches the queue with a predicate
 * and enqueues a new instance when nothing matches.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace NorvoNex.Extensions
{
    public static class ConcurrentQueueExtensions
    {
        public static ConcurrentQueue<T> AddRangeSafe<T>(this ConcurrentQueue<T> list, IEnumerable<T> collection)
        {
            if (collection != null)
            {
                foreach (T t in collection)
                {
                    list.Enqueue(t);
                }
            }

            return list;
        }

        public static T AddAndGet<T>(this ConcurrentQueue<T> list, T value)
        {
            list.Enqueue(value);
            return value;
        }

        public static T AddNewOrGet<T>(this ConcurrentQueue<T> list, System.Func<T, bool> predicate) where T : new()
        {
            // This enumerates a snapshot of the queue, and o holds default(T) when no element
            // matches.
            T o = list.FirstOrDefault(predicate);

            if (o == null)
            {
                o = new T();
                list.AddAndGet(o);
            }

            return o;
        }
    }
}
