/*
 * Fixed-size least-recently-used cache. index_ finds a key's node in entries_, and entries_ runs
 * from least recently used at the front to most recently used at the back. Put and Get move a key
 * to the back, and a Put at capacity evicts the front entry. Every public method holds mutex_, so
 * both collections always change together.
 */
using System.Collections.Generic;

namespace PrideRen.Runtime.Caching
{
    public class LruCache<TKey, TVal> : ICache<TKey, TVal>
    {
        readonly int maxEntries_;

        readonly Dictionary<TKey, LinkedListNode<KeyValuePair<TKey /*key*/, TVal>>> index_
            = new Dictionary<TKey, LinkedListNode<KeyValuePair<TKey, TVal>>>();
        readonly LinkedList<KeyValuePair<TKey /*key*/, TVal>> entries_
            = new LinkedList<KeyValuePair<TKey, TVal>>();

        readonly object mutex_ = new object();

        public LruCache(int capacity)
        {
            maxEntries_ = capacity;
        }

        public void Put(TKey key, TVal val)
        {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> existing;
                if (index_.TryGetValue(key, out existing)) {
                    entries_.Remove(existing);
                    index_.Remove(key);
                }

                // Example with capacity 2: after Put A and Put B, Put C finds 2 entries, evicts A
                // from the front and appends C.
                CheckCapacity_();
                var entry = entries_.AddLast(new KeyValuePair<TKey,TVal>(key, val));
                index_[key] = entry;
            }
        }

        public TVal Get(TKey key)
        {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> node;
                if (index_.TryGetValue(key, out node)) {
                    entries_.Remove(node);
                    // Re-appending the same node marks the key as most recently used without
                    // allocating a new node.
                    entries_.AddLast(node);
                    return node.Value.Value;
                } else {
                    // A missing key returns default(TVal), which a caller cannot tell apart from a
                    // stored default.
                    return default(TVal);
                }
            }
        }

        public bool ContainsKey(TKey key)
        {
            lock (mutex_) {
                // Checking for a key does not refresh its recency.
                return index_.ContainsKey(key);
            }
        }

        public void Clear()
        {
            lock (mutex_) {
                index_.Clear();
                entries_.Clear();
            }
        }

        public void Remove(TKey key)
        {
            lock (mutex_) {
                LinkedListNode<KeyValuePair<TKey, TVal>> node;
                if (index_.TryGetValue(key, out node)) {
                    entries_.Remove(node);
                    index_.Remove(key);
                }
            }
        }

        public void Prune()
        {
            lock (mutex_) {
                // Evicts the front entry only when the count equals capacity, so each call removes
                // at most one entry.
                CheckCapacity_();
            }
        }

        private void CheckCapacity_()
        {
            if (index_.Count == maxEntries_) {
                var first = entries_.First;
                index_.Remove(first.Value.Key);
                entries_.RemoveFirst();
            }
        }
    }
}
