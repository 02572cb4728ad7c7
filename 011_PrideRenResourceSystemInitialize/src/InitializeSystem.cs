/*
 * Fetches assets through an IAssetProvider, queues each loaded asset with its request handle, and
 * runs initializers and callbacks on the main thread in a time-sliced coroutine. A failed fetch
 * calls the handle's callback with the error at once and never reaches the queue. The coroutine
 * takes items by request priority and spends about MaxInitializeTime milliseconds per frame. It
 * ends after _maxCoroutineDuration milliseconds without work, and _isCoroutineActive keeps only
 * one instance running. The batch overload groups handles by key and additional parameters, so
 * each distinct request is fetched only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using PrideRen.ResourceSystem.Utils;

namespace PrideRen.ResourceSystem.InitializeSystem
{
	public interface IAssetInitializer<T> where T : class
	{
		void Initialize(T asset);
	}

	public interface IAssetProvider
	{
		void GetAsset<T>(AssetRequest request, Action<ObjectLoadedEventArgs<T>> callback) where T : class;
	}

	public interface IPriorityChanger
	{
		void RegisterHandle<T>(InitializeRequestHandle<T> handle) where T : class;

		void RegisterHandles<T>(IEnumerable<InitializeRequestHandle<T>> handles) where T : class;

		void Update();
	}

	public class InitializeSystem
	{
		private IAssetProvider _assetProvider;

		private InitializeQueue _initializeQueue;

		/// <summary>
		/// Set when a coroutine is started and cleared only when it returns;
		/// StartInitializeCoroutine checks it so a second instance is not started.
		/// </summary>
		private bool _isCoroutineActive = false;

		/// <summary>
		/// The number of milliseconds the coroutine keeps yielding with no item processed before it
		/// ends.
		/// </summary>
		private long _maxCoroutineDuration = 5000;

		/// <summary>
		/// The per-frame budget in milliseconds, compared against the frame timer plus the average
		/// time per item.
		/// </summary>
		public uint MaxInitializeTime { get; set; }

		public InitializeSystem(IAssetProvider assetProvider, uint maxInitializeTime = 0)
		{
			if (assetProvider == null)
			{
				throw new ArgumentNullException("assetProvider");
			}

			MaxInitializeTime = maxInitializeTime;
			_assetProvider = assetProvider;
			_initializeQueue = new InitializeQueue();
		}



		public InitializeRequestHandle<T> Initialize<T>(string key, IAssetInitializer<T> initializer, Action<ObjectLoadedEventArgs<T>> callback,
			object additionalParams = null, ResourcesPriority priority = ResourcesPriority.Normal) where T : class
		{
			if (string.IsNullOrEmpty(key))
			{
				throw new ArgumentNullException("key");
			}

			if (initializer == null)
			{
				throw new ArgumentNullException("initializer");
			}

			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}

			return Initialize(new AssetRequest(key, additionalParams, priority), initializer, callback);
		}

		public InitializeRequestHandle<T> Initialize<T>(AssetRequest request, IAssetInitializer<T> initializer, Action<ObjectLoadedEventArgs<T>> callback) where T : class
		{
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			if (initializer == null)
			{
				throw new ArgumentNullException("initializer");
			}

			if (callback == null)
			{
				throw new ArgumentNullException("callback");
			}

			var handle = new InitializeRequestHandle<T>(request, initializer, callback);

			Initialize(handle);

			return handle;
		}

		public void Initialize<T>(InitializeRequestHandle<T> requestHandle) where T : class
		{
			if (requestHandle == null)
			{
				throw new ArgumentNullException("requestHandle");
			}

			Func<T, InstantiateQueueItem> addToQueue = (asset) =>
			{
				var itemInQueue = new InstantiateQueueItem<T>(requestHandle, asset);

				_initializeQueue.Enqueue(itemInQueue);

				StartInitializeCoroutine();

				return itemInQueue;
			};

			// On success the asset is queued and the coroutine started; on failure the callback
			// gets the error directly and the initializer is never run.
			_assetProvider.GetAsset<T>(requestHandle.Request, (args) =>
			{
				if (args.Success)
				{
					addToQueue(args.Object);
				}
				else
				{
					requestHandle.Callback(new ObjectLoadedEventArgs<T>(args.Error));
				}
			});
		}

		public void Initialize<T>(ICollection<InitializeRequestHandle<T>> requestHandles) where T : class
		{
			// Unlike the single-handle path, queuing here does not start the coroutine; each fetch
			// starts it once it has queued its items.
			Func<InitializeRequestHandle<T>, T, InstantiateQueueItem<T>> addToQueue = (requestHandle, asset) =>
			{
				var itemInQueue = new InstantiateQueueItem<T>(requestHandle, asset);

				_initializeQueue.Enqueue(itemInQueue);

				return itemInQueue;
			};

			if (requestHandles == null || requestHandles.Count == 0)
			{
				throw new ArgumentNullException("requestHandles");
			}

			// Handles are grouped first by Request.Key and then by AdditionalParams, and one
			// GetAsset call is made per group.
			var handlesByName = new Dictionary<string, List<InitializeRequestHandle<T>>>();

			object defaultParamsKey = new object();

			foreach (var requestHandle in requestHandles)
			{
				string name = requestHandle.Request.Key;

				if (!handlesByName.ContainsKey(name))
				{
					handlesByName.Add(name, new List<InitializeRequestHandle<T>>());
				}

				handlesByName[name].Add(requestHandle);
			}

			var nameList = handlesByName.Keys.ToList();

			int nameCount = nameList.Count;
			for (int nameIndex = 0; nameIndex < nameCount; nameIndex++)
			{
				string name = nameList[nameIndex];

				var handlesGroup = handlesByName[name];

				var handlesByAdditionalParams = new Dictionary<object, List<InitializeRequestHandle<T>>>();

				foreach (var handle in handlesGroup)
				{
					// A null AdditionalParams maps to a sentinel shared within this call, so all
					// such handles with one key fall into one group; other params are matched by
					// the dictionary's default equality.
					var paramsKey = handle.Request.AdditionalParams ?? defaultParamsKey;

					if (!handlesByAdditionalParams.ContainsKey(paramsKey))
					{
						handlesByAdditionalParams.Add(paramsKey, new List<InitializeRequestHandle<T>>());
					}

					handlesByAdditionalParams[paramsKey].Add(handle);
				}

				Action<object, ObjectLoadedEventArgs<T>> onLoadAsset = (paramsKey, args) =>
				{
					var handles = handlesByAdditionalParams[paramsKey];

					Action<InitializeRequestHandle<T>> processHandle;

					if (args.Success)
					{
						processHandle = requestHandle => addToQueue(requestHandle, args.Object);
					}
					else
					{
						processHandle = requestHandle => requestHandle.Callback(new ObjectLoadedEventArgs<T>(args.Error));
					}

					foreach (var handle in handles)
					{
						processHandle(handle);
					}

					// Every fetch starts the coroutine after queuing its items; if it is already
					// running the call is ignored.
					StartInitializeCoroutine();
				};

				var paramsKeyList = handlesByAdditionalParams.Keys.ToList();
				int paramsKeyCount = paramsKeyList.Count;
				for (int i = 0; i < paramsKeyCount; i++)
				{
					var paramsKey = paramsKeyList[i];
					// The first handle's request, including its priority, is sent for the whole
					// group; the loaded asset is then queued once for each handle in it.
					var requestHandle = handlesByAdditionalParams[paramsKey].First();

					_assetProvider.GetAsset<T>(requestHandle.Request, (args) => { onLoadAsset(paramsKey, args); });
				}
			}
		}



		private void StartInitializeCoroutine()
		{
			if (!_isCoroutineActive)
			{
				_isCoroutineActive = true;
				CoroutineManager.Instance.StartCoroutineInMainThread(InitializeCoroutine());
			}
		}

		private IEnumerator InitializeCoroutine()
		{
			var stopwatch = Stopwatch.StartNew();

			// Continues while items remain or while less than _maxCoroutineDuration ms have passed
			// since the last processed item, because the stopwatch is restarted after each one.
			while (_initializeQueue.Count != 0 || stopwatch.ElapsedMilliseconds < _maxCoroutineDuration)
			{
				float averageActionTime = 0;
				int actionCount = 0;

				var timer = Stopwatch.StartNew();

				// Stops before the next item would likely overrun the budget. With
				// MaxInitializeTime 10, two items done in 8 ms give an average of 4, and 8 + 4 =
				// 12 > 10 ends the frame. With the default 0, items keep running while the elapsed
				// whole milliseconds stay at 0.
				while (_initializeQueue.Count != 0 && (timer.ElapsedMilliseconds + averageActionTime) <= MaxInitializeTime)
				{
					var item = _initializeQueue.Dequeue();

					// Dequeue returns null when only canceled items were left.
					if (item == null)
					{
						break;
					}

					var handle = item.InitializeHandle;

					ObjectLoadedEventArgs<object> args;

					try
					{
						handle.InvokeInitializer(item.Asset);

						args = new ObjectLoadedEventArgs<object>(item.Asset);
					}
					catch (Exception ex)
					{
						// An initializer exception becomes the error passed to the callback, and
						// the handle is still marked completed.
						args = new ObjectLoadedEventArgs<object>(ex);
					}

					handle.IsCompleted = true;

					try
					{
						handle.InvokeCallback(args);
					}
					catch (Exception ex)
					{
						// Callback exceptions are logged so that one failing callback does not
						// stop the loop.
						UnityEngine.Debug.LogException(ex);
					}

					actionCount++;
					averageActionTime = (float)timer.ElapsedMilliseconds / (float)actionCount;

					stopwatch.Restart();
				}

				timer.Stop();

				// Yields one frame between slices.
				yield return null;
			}

			_isCoroutineActive = false;
		}
	}
}
