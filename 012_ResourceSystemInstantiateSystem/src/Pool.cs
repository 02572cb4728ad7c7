/*
 * Stores idle GameObjects in a last-in-first-out stack, with Put and Get under a lock, plus a
 * holder GameObject that released objects are parented to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ResourceSystem.InstantiateSystem
{
    internal class Pool
    {
        /// <summary>
        /// A no-op initializer, used for the objects that CreatePool makes.
        /// </summary>
        internal class PoolGameObjectInitializer : IGameObjectInitializer
        {
            public void Initialize(GameObject gameObject)
            {

            }
        }

        private Stack<GameObject> _items;

        public static PoolGameObjectInitializer Initializer = new PoolGameObjectInitializer();

        public GameObject Holder { get; set; }

        public int Count
        {
            get
            {
                return _items.Count;
            }
        }

        public Pool()
        {
            // Each pool creates its own holder object when it is constructed.
            Holder = new GameObject("PoolHolder");
            _items = new Stack<GameObject>();
        }

        public void Put(GameObject gameObject)
        {
            lock (_items)
            {
                _items.Push(gameObject);
            }
        }

        public GameObject Get()
        {
            lock (_items)
            {
                // Returns null when the pool is empty, and callers treat that as a pool miss.
                return _items.Count > 0 ? _items.Pop() : null;
            }
        }
    }
}
