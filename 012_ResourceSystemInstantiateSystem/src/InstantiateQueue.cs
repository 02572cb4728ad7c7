/*
 * Holds queued instantiate items and hands them out highest priority first. Enqueue adds an item,
 * marks the list unsorted and subscribes to its request's priority-change event, and a priority
 * change only marks the list again. Dequeue sorts only when the list is marked, takes items from
 * the tail, unsubscribes each one and skips cancelled handles. Enqueue, and the sort-and-remove
 * work in Dequeue, run under a lock on the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ResourceSystem.InstantiateSystem
{
    internal class InstantiateQueue
    {
        /// <summary>
        /// Kept in ascending priority after each sort, so the tail holds the next item out.
        /// </summary>
        private List<InstantiateQueueItem> _queue;

        /// <summary>
        /// Set by any enqueue or priority change; sorting waits for the next Dequeue, so many
        /// changes in a row cost a single sort.
        /// </summary>
        private bool _requireSorting = false;

        public int Count
        {
            get
            {
                return _queue.Count;
            }
        }

        public InstantiateQueue()
        {
            _queue = new List<InstantiateQueueItem>();
        }

        public void Enqueue(InstantiateQueueItem item)
        {
            lock (_queue)
            {
                _requireSorting = true;
                _queue.Add(item);
                item.InstantiateHandle.Request.OnPriorityChanged += OnRequestPriorityChanged;
            }
        }

        /// <summary>
        /// Returns null when the queue is empty or every remaining item is cancelled; cancelled
        /// items are removed and dropped along the way.
        /// </summary>
        public InstantiateQueueItem Dequeue()
        {
            if (_queue.Count == 0)
            {
                return null;
            }

            InstantiateQueueItem result = null;
            
            lock (_queue)
            {
                if (_requireSorting)
                {
                    // Sorts ascending by priority value: priorities 2, 0, 1 become 0, 1, 2, and 2
                    // is taken first. List.Sort is not stable, so items of equal priority come out
                    // in no guaranteed order.
                    _queue.Sort((item1, item2) =>
                    {
                        return item1.InstantiateHandle.Request.Priority - item2.InstantiateHandle.Request.Priority;
                    });

                    _requireSorting = false;
                }

                do
                {
                    InstantiateQueueItem item = _queue[_queue.Count - 1]; // 사전순이 뒤쪽일수록 우선순위임 [0 1 2 3 4]
                    _queue.Remove(item);
                    // Every removed item stops listening, cancelled or not, so its later priority
                    // changes no longer mark this queue.
                    item.InstantiateHandle.Request.OnPriorityChanged -= OnRequestPriorityChanged;

                    if (!item.InstantiateHandle.IsCanceled)
                    {
                        result = item;                        
                    }
                }
                while (result == null && Count != 0);
            }

            return result;
        }

        private void OnRequestPriorityChanged(ResourcesPriority priority)
        {
            _requireSorting = true;
        }

        internal class InstantiateQueueItem
        {
            public GameObject Prefab { get; private set; }
            public InstantiateRequestHandle InstantiateHandle { get; private set; }

            public InstantiateQueueItem(InstantiateRequestHandle handle, GameObject prefab)
            {
                InstantiateHandle = handle;
                Prefab = prefab;
            }
        }
    }
}
