/*
 * Holds loaded assets waiting for initialization and hands them out highest priority first.
 * Enqueue adds an item and subscribes to its request's priority changes. An addition or a priority
 * change only marks the list dirty, and the next Dequeue sorts it once under the lock. Dequeue
 * unsubscribes each item it removes and skips canceled ones.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.ResourceSystem.InitializeSystem
{
	internal class InitializeQueue
	{
		private readonly List<InstantiateQueueItem> _queue;
		/// <summary>
		/// Set by Enqueue and by priority changes and cleared after Dequeue sorts, so the list is
		/// sorted only when its order may be stale.
		/// </summary>
		private bool _requireSorting = false;

		public int Count
		{
			get
			{
				return _queue.Count;
			}
		}

		public InitializeQueue()
		{
			_queue = new List<InstantiateQueueItem>();
		}



		public void Enqueue<T>(T item) where T : InstantiateQueueItem
		{
			lock (_queue)
			{
				_requireSorting = true;

				_queue.Add(item);

				item.InitializeHandle.Request.OnPriorityChanged += OnRequestPriorityChanged;
			}
		}

		public InstantiateQueueItem Dequeue()
		{
			if (_queue.Count == 0)
			{
				return null;
			}

			InstantiateQueueItem itemToReturn = null;

			InstantiateQueueItem itemWithoutCheck;

			lock (_queue)
			{
				if (_requireSorting)
				{
					// Sorts ascending by priority value, so the last element has the highest
					// value: for values 1, 3, 2 the order becomes 1, 2, 3 and 3 is taken first.
					_queue.Sort((item1, item2) => (int)item1.InitializeHandle.Request.Priority - (int)item2.InitializeHandle.Request.Priority);
					_requireSorting = false;
				}

				// Canceled items are removed and unsubscribed; if every remaining item is
				// canceled, the queue empties and null is returned.
				do
				{
					itemWithoutCheck = _queue[_queue.Count - 1];
					_queue.Remove(itemWithoutCheck);
					itemWithoutCheck.InitializeHandle.Request.OnPriorityChanged -= OnRequestPriorityChanged;

					if (!itemWithoutCheck.InitializeHandle.IsCanceled)
					{
						itemToReturn = itemWithoutCheck;
					}
				}
				while (itemToReturn == null && Count != 0);
			}

			return itemToReturn;
		}

		private void OnRequestPriorityChanged(ResourcesPriority priority)
		{
			_requireSorting = true;
		}
	}

	internal class InstantiateQueueItem
	{
		public object Asset
		{
			get;
			private set;
		}

		public InitializeRequestHandle InitializeHandle
		{
			get;
			private set;
		}

		public InstantiateQueueItem(InitializeRequestHandle handle, object asset)
		{
			Asset = asset;
			InitializeHandle = handle;
		}
	}

	internal class InstantiateQueueItem<T> : InstantiateQueueItem where T : class
	{
		public new T Asset
		{
			get;
			private set;
		}

		public new InitializeRequestHandle<T> InitializeHandle
		{
			get;
			private set;
		}

		public InstantiateQueueItem(InitializeRequestHandle<T> handle, T asset) : base(handle, asset)
		{
			InitializeHandle = handle;
			Asset = asset;
		}
	}
}
