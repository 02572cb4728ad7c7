using System;

namespace GI.Common.Collections
{
    /// <summary>
    /// A thread-safe dictionary with Dictionary's Add (throws on a key already present) and Remove.
    /// </summary>
    public class ConcurrentDictionary<TKey, TValue> : System.Collections.Concurrent.ConcurrentDictionary<TKey, TValue>
    {
        public void Add(TKey key, TValue value)
        {
            if (!TryAdd(key, value))
            {
                throw new ArgumentException("An item with the same key has already been added. Key: " + key);
            }
        }

        public bool Remove(TKey key)
        {
            TValue removed;
            return TryRemove(key, out removed);
        }
    }
}
