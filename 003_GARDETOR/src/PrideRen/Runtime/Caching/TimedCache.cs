/*
 * Cache whose entries expire after a set lifetime since their last access, with an optional size
 * cap. entries_ is ordered by last access with the oldest at the front, which lets Prune stop at
 * the first entry that has not expired. Put removes an existing entry for the key, evicts the
 * front entry at capacity, prunes expired entries, then appends. Get refreshes the access time and
 * moves the entry to the back. Every public method locks mutex_.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Log = System.Log;

namespace PrideRen.Runtime.Caching
{
    public class TimedCache<TKey, TValue> : ICache<TKey, TValue>
    {
        private TimeSpan entryLifetime_;
        private int maximumRemoved_;

        private int capacity_;

        /// <summary>
        /// maximumRemoved is a fifth of capacity, but never below 2: capacity 50 gives 10, and
        /// capacity 7 gives 1, which is raised to 2.
        /// </summary>
        public TimedCache(TimeSpan entryLifetime, int capacity) :
            this(entryLifetime, Mathf.Max(2, capacity / 5), capacity)
        {}

        /// <summary>
        /// Because this is a struct, updating LastAccess means copying the entry out of its node
        /// and writing it back.
        /// </summary>
        private struct CacheEntry
        {
            public CacheEntry(TKey key, TValue value)
            {
                Key = key;
                Value = value;
                LastAccess = DateTime.Now;
            }

            public void Touch() {
                LastAccess = DateTime.Now;
            }

            public TKey Key { get; private set; }
            public TValue Value { get; private set; }

            public DateTime LastAccess { get; private set; }
        }

        Dictionary<TKey, LinkedListNode<CacheEntry>> index_ = new Dictionary<TKey, LinkedListNode<CacheEntry>>();
        LinkedList<CacheEntry> entries_ = new LinkedList<CacheEntry>();

        object mutex_ = new object();

        /// <summary>
        /// Capacity 0 switches off the size cap in CheckCapacity_, so only expiry limits this
        /// cache.
        /// </summary>
        public TimedCache(TimeSpan entryLifetime) : this(entryLifetime, 10, 0)
        {}

        public TimedCache(TimeSpan entryLifetime, int maximumRemoved, int capacity)
        {
            entryLifetime_ = entryLifetime;
            maximumRemoved_ = maximumRemoved;

            capacity_ = capacity;
        }

        public bool ContainsKey(TKey key)
        {
            lock (mutex_) {
                return index_.ContainsKey(key);
            }
        }

        public void Clear()
        {
            lock (mutex_) {
                index_.Clear ();
                entries_.Clear ();
            }
        }

        public void Put(TKey key, TValue val)
        {
            lock (mutex_) {
                LinkedListNode<CacheEntry> existing;
                if (index_.TryGetValue (key, out existing)) {
                    entries_.Remove (existing);
                    index_.Remove (key);
                }

                CheckCapacity_ ();
                // Prune takes mutex_ again while Put already holds it; Monitor locks are
                // reentrant, so this does not block.
                Prune ();

                var entry = entries_.AddLast (new CacheEntry (key, val));
                index_ [key] = entry;
            }
        }

        private void CheckCapacity_()
        {
            // Removes at most one entry, the one accessed least recently.
            if (capacity_ != 0 && index_.Count == capacity_) {
                var first = entries_.First;
                index_.Remove(first.Value.Key);
                entries_.RemoveFirst();
            }
        }

        public TValue Get(TKey key)
        {
            lock (mutex_) {
                LinkedListNode<CacheEntry> entry;

                if (index_.TryGetValue (key, out entry)) {
                    entries_.Remove (entry);

                    var touched = entry.Value;
                    touched.Touch ();
                    // The write-back is required because LinkedListNode.Value returns a copy of
                    // the struct, so calling Touch on it directly would not change the stored
                    // entry.
                    entry.Value = touched;

                    entries_.AddLast (entry);

                    return entry.Value.Value;
                } else {
                    return default(TValue);
                }
            }
        }

        public void Remove(TKey key)
        {
            lock (mutex_) {
                LinkedListNode<CacheEntry> entry;

                if (index_.TryGetValue (key, out entry)) {
                    index_.Remove (key);
                    entries_.Remove(entry);
                }
            }
        }

        public void Prune()
        {
            lock (mutex_) {
                // Examines at most maximumRemoved_ entries per call, starting from the front.
                // Example: with a 5-minute lifetime and a limit of 10, entries last read 9, 6 and
                // 1 minutes ago give two removals, and the loop stops at the third.
                int pruned = Mathf.Min (maximumRemoved_, entries_.Count);
                DateTime barrier = DateTime.Now - entryLifetime_;

                while (pruned-- > 0) {
                    var entry = entries_.First;
                    if (DateTime.Compare (entry.Value.LastAccess, barrier) <= 0) {
                        index_.Remove (entry.Value.Key);
                        entries_.Remove (entry);

                        Log.Info ("Pruned cache entry [{0}] - {1}", entry.Value.Key.ToString(), entry.Value.Value.ToString());
                    } else {
                        // Every entry behind this one was accessed more recently, so none of them
                        // can have expired.
                        break;
                    }
                }
            }
        }
    }
}
