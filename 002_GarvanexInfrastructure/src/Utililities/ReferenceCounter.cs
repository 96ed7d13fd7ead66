/*
 * Counts outstanding references per key under a lock on the shared dictionary, so several threads
 * may add and remove. Adding returns the new count, starting at 1; removing returns the remaining
 * count and drops the key at zero, so GetCount gives 0 for released items.
 */
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    public class ReferenceCounter<T>
    {
        private readonly Dictionary<T, int> _dictionary = new Dictionary<T, int>();

        public int GetCount(T item)
        {
            lock (_dictionary)
            {
                int count;
                return this._dictionary.TryGetValue(item, out count) ? count : 0;
            }
        }

        public int AddReferece(T item)
        {
            lock (_dictionary)
            {
                int count = this._dictionary.ContainsKey(item) ? this._dictionary[item] : 0;
                count++;
                this._dictionary[item] = count;
                return count;
            }
        }

        public int RemoveReference(T item)
        {
            lock (_dictionary)
            {
                // Removing a key that was never added throws, because the indexer finds no entry.
                int count = this._dictionary[item];
                count--;
                if (count == 0)
                    this._dictionary.Remove(item);
                else
                    this._dictionary[item] = count;

                return count;
            }
        }
    }
}
