using System;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Lookups and searches on dictionaries and lists.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// The value stored under the key, or the default of the value type when the key is absent.
        /// </summary>
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : default(TValue);
        }

        /// <summary>
        /// Index of the first item that matches, or -1 when none does.
        /// </summary>
        public static int IndexOfFirst<T>(this IList<T> list, Func<T, bool> predicate)
        {
            for (var i = 0; i < list.Count; i++)
                if (predicate(list[i]))
                    return i;
            return -1;
        }

        /// <summary>
        /// Index of the last item that matches, or -1 when none does.
        /// </summary>
        public static int IndexOfLast<T>(this IList<T> list, Func<T, bool> predicate)
        {
            for (var i = list.Count - 1; i >= 0; i--)
                if (predicate(list[i]))
                    return i;
            return -1;
        }
    }
}
