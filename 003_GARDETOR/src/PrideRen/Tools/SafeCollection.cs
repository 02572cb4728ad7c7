using System;
using System.Collections.Generic;

namespace PrideRen.Tools
{
    /// <summary>
    /// Not very good implemented. Use with caution. 
    /// </summary>
    public class SafeCollection<TKey, TValue>
    {
        /// <summary>
        /// Add, Pop and Clear take _locker before they touch the dictionary.
        /// </summary>
        private Dictionary<TKey, TValue> _collection;
        private object _locker = new object();

        public SafeCollection(int capacity)
        {
            _collection = new Dictionary<TKey, TValue>(capacity);
        }

        public void Add(TKey key, TValue value)
        {
            lock (_locker)
            {
                // Dictionary.Add throws when the key is already present.
                _collection.Add(key, value);
            }            
        }

        public TValue Pop(TKey key)
        {
            // Pop returns default(TValue) for a missing key, so a missing key looks the same as a
            // stored default.
            TValue value;
            lock (_locker)
            {
                if (_collection.TryGetValue(key, out value))
                {
                    _collection.Remove(key);
                }
            }
            return value;
        }

        /// <summary>
        /// Clears collection and execute delegate on each element if it is specified.
        /// </summary>
        /// <param name="executeOnEach">Delegate to be executed on each value.</param>
        public void Clear(Action<TValue> executeOnEach = null)
        {
            lock (_locker)
            {
                if (executeOnEach != null)
                {
                    // executeOnEach runs under the lock while the values are being enumerated. It
                    // must not Add or Pop on this collection.
                    foreach (TValue value in _collection.Values)
                    {
                        executeOnEach(value);
                    }
                }
                _collection.Clear();
            }
        }

        public bool Empty
        {
            get { return _collection.Count == 0; }
        }
    }
}
