/*
 * Turns requests for keyed GameObjects into instances spread over frames. A request is served from
 * its key's pool when that pool holds an object; otherwise its prefab is fetched through
 * IPrefabProvider, and either way it enters a priority queue. A coroutine drains the queue within
 * a per-frame time budget, runs each handle's initializer, records the object with its key and
 * calls the handle's callback. Release returns objects to their key's pool or destroys them, and
 * CreatePool fills a pool ahead of time by instantiating objects and pooling them as they arrive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Diagnostics;
using PrideRen.ResourceSystem;
using PrideRen.ResourceSystem.Utils;

namespace ResourceSystem.InstantiateSystem
{
	public class InstantiateSystem
	{
		private IPrefabProvider _prefabProvider;

		private InstantiateQueue _instantiateQueue;
        /// <summary>
        /// Maps each object handed to a caller to its request key; Release uses it to find the
        /// pool, and CreatePool removes its own objects from it.
        /// </summary>
        private Dictionary<GameObject, string> _activeObjects;
        /// <summary>
        /// One pool per request key; objects released under a key that has a pool are recycled
        /// instead of destroyed.
        /// </summary>
        private Dictionary<string, Pool> _objectPools;
        /// <summary>
        /// Pooled objects taken when a request is made, held per handle until the coroutine
        /// activates them instead of instantiating a prefab.
        /// </summary>
        private Dictionary<InstantiateRequestHandle, GameObject> _reservedObjects;

        /// <summary>
        /// Keeps a second coroutine from starting; it is cleared only when the running coroutine
        /// ends.
        /// </summary>
        private bool _isCoroutineActive = false;
        /// <summary>
        /// How long the coroutine keeps running with an empty queue after its last object before it
        /// stops.
        /// </summary>
        private long _maxCoroutineDuration = 5000; // ms

		/// <summary>
		/// Per-frame budget, in milliseconds, for the instantiation loop in InstantiateCoroutine.
		/// </summary>
		public uint MaxInstantiateTime { get; set; }

		public InstantiateSystem(IPrefabProvider prefabProvider, uint maxInstantiateTime = 0)
		{
			if (prefabProvider == null)
			{
				throw new ArgumentNullException("prefabProvider");
			}

			MaxInstantiateTime = maxInstantiateTime;
			_prefabProvider = prefabProvider;

			_instantiateQueue = new InstantiateQueue();

            _activeObjects = new Dictionary<GameObject, string>();
            _objectPools = new Dictionary<string, Pool>();
            _reservedObjects = new Dictionary<InstantiateRequestHandle, GameObject>();
        }

        /// <param name="key">Unique key to define the object to instantiate.</param>
        public InstantiateRequestHandle Instantiate(string key, IGameObjectInitializer initializer, Action<ObjectLoadedEventArgs<GameObject>> callback, object additionalParams = null, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            // Both null and empty keys are rejected; the arguments are then wrapped in a new
            // GameObjectRequest.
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

            return Instantiate(
                request: new GameObjectRequest(key, additionalParams, priority),
                initializer: initializer,
                callback: callback
            );
        }

        public InstantiateRequestHandle Instantiate(GameObjectRequest request, IGameObjectInitializer initializer, Action<ObjectLoadedEventArgs<GameObject>> callback)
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

            // The returned handle is the same object the queue and the callbacks work with.
            InstantiateRequestHandle requestHandle = new InstantiateRequestHandle(request, initializer, callback);
            Instantiate(requestHandle);

            return requestHandle;
        }

        public void Instantiate(InstantiateRequestHandle requestHandle)
        {
            if (requestHandle == null)
            {
                throw new ArgumentNullException("requestHandle");
            }

            Instantiate(requestHandle, true);
        }

        public void Instantiate(ICollection<InstantiateRequestHandle> requestHandles)
        {
            Instantiate(requestHandles, true);
        }

        /// <param name="canBeObtainedFromPool">For pool instantiation, pool itself is used as object source.</param>
        private void Instantiate(ICollection<InstantiateRequestHandle> requestHandles, bool canBeObtainedFromPool)
        {
            // An empty collection is rejected with the same exception as a null one.
            if (requestHandles == null || requestHandles.Count == 0)
            {
                throw new ArgumentNullException("requestHandles");
            }

            // Unlike the single-handle path, this helper only enqueues; the coroutine is started
            // once a prefab lookup completes in onLoadPrefab.
            Func<InstantiateRequestHandle, GameObject, InstantiateQueue.InstantiateQueueItem> addToQueue = (requestHandle, prefab) =>
            {
                InstantiateQueue.InstantiateQueueItem item = new InstantiateQueue.InstantiateQueueItem(requestHandle, prefab);
                _instantiateQueue.Enqueue(item);

                return item;
            };

            Dictionary<string, List<InstantiateRequestHandle>> requestHandlesByKey = new Dictionary<string, List<InstantiateRequestHandle>>();
            // A fresh sentinel, so requests with null AdditionalParams share one group; other
            // params are grouped by their Equals and GetHashCode.
            object emptyParamsKey = new object();

            foreach (InstantiateRequestHandle requestHandle in requestHandles)
            {
                InstantiateRequestHandle handle = requestHandle;
                string requestKey = handle.Request.Key;

                if (!requestHandlesByKey.ContainsKey(requestKey))
                {
                    requestHandlesByKey.Add(requestKey, new List<InstantiateRequestHandle>());
                }

                requestHandlesByKey[requestKey].Add(handle);
            } // Sort by key

            List<string> requestKeys = requestHandlesByKey.Keys.ToList();

            for (int k = 0; k < requestKeys.Count; ++k)
            {
                string requestKey = requestKeys[k];
                List<InstantiateRequestHandle> handlesByRequestKey = requestHandlesByKey[requestKey];
                Dictionary<object, List<InstantiateRequestHandle>> handlesByAdditionalParams = new Dictionary<object, List<InstantiateRequestHandle>>();

                // CreatePool passes false here, so prewarming always makes new objects instead of
                // draining the pool it is filling.
                Pool pool = canBeObtainedFromPool && _objectPools.ContainsKey(requestKey) ? _objectPools[requestKey] : null;

                foreach (InstantiateRequestHandle requestHandle in handlesByRequestKey)
                {
                    InstantiateRequestHandle handle = requestHandle;

                    if (pool != null)
                    {
                        GameObject pooledObject = pool.Get();

                        if (pooledObject != null)
                        {
                            // A null prefab marks an item whose object is taken from
                            // _reservedObjects when it is dequeued.
                            InstantiateQueue.InstantiateQueueItem instantiateItem = addToQueue(handle, null);
                            _reservedObjects.Add(instantiateItem.InstantiateHandle, pooledObject);

                            continue;
                        }
                    } // Try to get from preloaded objects

                    // Handles not served from the pool are grouped so that each distinct key and
                    // params pair costs one prefab lookup: three handles of one key with null
                    // params and two with params X make two GetPrefab calls.
                    object paramsKey = handle.Request.AdditionalParams ?? emptyParamsKey;

                    if (!handlesByAdditionalParams.ContainsKey(paramsKey))
                    {
                        handlesByAdditionalParams.Add(paramsKey, new List<InstantiateRequestHandle>());
                    }

                    handlesByAdditionalParams[paramsKey].Add(handle);
                } // Sort by params

                // Runs for a group when its prefab lookup answers: on success every handle in the
                // group is queued with that prefab, and on failure each handle's callback receives
                // the error directly.
                Action<object, ObjectLoadedEventArgs<GameObject>> onLoadPrefab = (paramsKey, args) =>
                {
                    List<InstantiateRequestHandle> sempleHandles = handlesByAdditionalParams[paramsKey];
                    
                    Action<InstantiateRequestHandle> processRequest;

                    if (args.Success)
                    {
                        processRequest = requestHandle => addToQueue(requestHandle, args.Object);
                    }
                    else
                    {
                        // Reads requestHandle.Callback at call time, so if a callback is swapped
                        // during the loop, as CreatePool does on failure, the new one is invoked.
                        processRequest = requestHandle => requestHandle.Callback(new ObjectLoadedEventArgs<GameObject>(args.Error));
                    }

                    foreach (InstantiateRequestHandle requestHandle in sempleHandles)
                    {
                        processRequest(requestHandle);
                    }

                    // Every lookup starts the coroutine after queuing its requests; if it is
                    // already running the call is ignored.
                    StartInstantiateCoroutine(); // Initialize coroutine that instantiates an object
                }; // Process instantiate queueing after the loading of prefab

                List<object> handlesByAdditionalParamsKeys = handlesByAdditionalParams.Keys.ToList();

                for (int p = 0; p < handlesByAdditionalParamsKeys.Count; ++p)
                {
                    // Declared inside the loop, so each lookup callback captures its own params
                    // key.
                    object paramsKey = handlesByAdditionalParamsKeys[p];
                    // The first handle's request stands for its whole group in the lookup.
                    InstantiateRequestHandle semple = handlesByAdditionalParams[paramsKey].First();

                    _prefabProvider.GetPrefab(semple.Request, args => onLoadPrefab(paramsKey, args));
                } // Resolve "prefab"
            }
        }

        public void CreatePool(GameObjectRequest request, uint count, Action<ObjectLoadedEventArgs<List<GameObject>>> onLoad)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            string requestKey = request.Key;

            // The pool is created even when count is zero, and that alone makes Release recycle
            // objects of this key.
            if (!_objectPools.ContainsKey(requestKey))
            {
                _objectPools.Add(requestKey, new Pool());
            }

            if (count == 0)
            {
                return;
            }

            Pool pool = _objectPools[requestKey];

            List<InstantiateRequestHandle> handles = new List<InstantiateRequestHandle>();
            List<GameObject> loaded = new List<GameObject>();

            // Each successful object is removed from _activeObjects, where the coroutine recorded
            // it, and pushed into the pool; onLoad fires when the loaded count reaches count, so
            // with count 3 it fires on the third success.
            Action<ObjectLoadedEventArgs<GameObject>> onInstantiate = args =>
            {
                if (args.Success)
                {
                    _activeObjects.Remove(args.Object);
                    pool.Put(args.Object);
                    loaded.Add(args.Object);

                    if (loaded.Count == count)
                    {
                        onLoad(new ObjectLoadedEventArgs<List<GameObject>>(loaded));
                    }
                }
                else
                {
                    Action<ObjectLoadedEventArgs<GameObject>> noop = (eventArgs) =>
                    {

                    };

                    // On the first failure every handle is cancelled, so Dequeue skips queued
                    // ones, and their callbacks become no-ops, so the other handles of the failed
                    // group report nothing; onLoad therefore gets the error once. Objects already
                    // pooled stay in the pool.
                    foreach (InstantiateRequestHandle handle in handles)
                    {
                        handle.Cancel();
                        handle.Callback = noop;
                    }

                    onLoad(new ObjectLoadedEventArgs<List<GameObject>>(args.Error));
                }
            };

            for (int i = 0; i < count; ++i)
            {
                // All handles share one request, so the batch path groups them into a single
                // prefab lookup; Pool.Initializer does nothing to the objects.
                var requestHandle = new InstantiateRequestHandle(request, Pool.Initializer, onInstantiate);
                handles.Add(requestHandle);
            }

            Instantiate(handles, false);
        }

        /// <summary>
        /// Objects handed out by this system whose key has a pool are deactivated and kept for the
        /// next request of that key; any other object is destroyed.
        /// </summary>
        public void Release(GameObject gameObject)
        {
            if(gameObject == null)
            {
                throw new ArgumentNullException("gameObject");
            }

            // An object not recorded as handed out, or whose key has no pool, falls through to
            // Destroy.
            if (_activeObjects.ContainsKey(gameObject))
            {
                string poolKey = _activeObjects[gameObject];
                _activeObjects.Remove(gameObject);

                if (_objectPools.ContainsKey(poolKey))
                {
                    Pool pool = _objectPools[poolKey];
                    // Parented under the pool's Holder and deactivated; the coroutine reverses
                    // both steps when it hands the object out again.
                    gameObject.transform.parent = pool.Holder.transform;
                    gameObject.SetActive(false);
                    pool.Put(gameObject);

                    return;
                }
            }

            GameObject.Destroy(gameObject);
        }

        private void Instantiate(InstantiateRequestHandle requestHandle, bool canBeObtainedFromPool)
        {
            // Enqueues, then starts the coroutine; starting does nothing while one is already
            // running.
            Func<GameObject, InstantiateQueue.InstantiateQueueItem> addToQueue = (prefab) =>
            {
                InstantiateQueue.InstantiateQueueItem item = new InstantiateQueue.InstantiateQueueItem(requestHandle, prefab);
                _instantiateQueue.Enqueue(item);
                StartInstantiateCoroutine();

                return item;
            };

            // A pooled object is reserved at once and the item is queued with a null prefab, with
            // no prefab lookup.
            if (canBeObtainedFromPool && _objectPools.ContainsKey(requestHandle.Request.Key))
            {
                Pool pool = _objectPools[requestHandle.Request.Key];
                GameObject pooledObject = pool.Get();

                if (pooledObject != null)
                {

                    InstantiateQueue.InstantiateQueueItem item = addToQueue(null);
                    _reservedObjects.Add(item.InstantiateHandle, pooledObject);

                    return;
                }
            } // Try to get from preloaded objects

            // On failure the request never enters the queue, and its callback receives the error
            // straight away.
            _prefabProvider.GetPrefab(requestHandle.Request, (args) =>
            {
                if (args.Success)
                {
                    addToQueue(args.Object);
                }
                else
                {
                    requestHandle.Callback(new ObjectLoadedEventArgs<GameObject>(args.Error));
                }
            }); // Resolve "prefab"
        }

        private void StartInstantiateCoroutine()
        {
            // The flag is set before the start call, so any call made while the coroutine runs
            // does nothing.
            if (!_isCoroutineActive)
            {
                _isCoroutineActive = true;
                SingletonBehaviour<CoroutineManager>.Instance.StartCoroutineRequest(InstantiateCoroutine());
            }
        }

        private IEnumerator InstantiateCoroutine()
        {
            // Measures idle time and is restarted after every object, so the coroutine ends only
            // once the queue is empty and 5000 ms have passed since the last object.
            Stopwatch coroutineStopwatch = Stopwatch.StartNew();

            while (_instantiateQueue.Count != 0 || coroutineStopwatch.ElapsedMilliseconds < _maxCoroutineDuration)
            {
                float avgValuePerObject = 0;

                int instantiatedObjectsCount = 0;

                Stopwatch stopWatch = Stopwatch.StartNew();

                // A frame stops once elapsed time plus the average cost per object would exceed
                // MaxInstantiateTime. With a budget of 10 and four objects done at 9 ms, the
                // average is 2.25, and 9 + 2.25 exceeds 10, so the rest waits a frame. With a
                // budget of 0, objects continue only while whole elapsed milliseconds remain at 0.
                while (_instantiateQueue.Count != 0 && stopWatch.ElapsedMilliseconds + avgValuePerObject <= MaxInstantiateTime)
                {
                    InstantiateQueue.InstantiateQueueItem item = _instantiateQueue.Dequeue();

                    if (item == null)
                    {
                        // Null here means only cancelled items were left.
                        break;
                    }

                    InstantiateRequestHandle handle = item.InstantiateHandle;

                    GameObject instantiatedObject;

                    // Reserved pooled objects are detached from the pool holder and reactivated
                    // instead of instantiated.
                    if (_reservedObjects.ContainsKey(handle))
                    {
                        instantiatedObject = _reservedObjects[handle];
                        _reservedObjects.Remove(handle);
                        instantiatedObject.transform.parent = null;
                        instantiatedObject.SetActive(true);
                    } // try receive pooled object
                    else
                    {
                        instantiatedObject = GameObject.Instantiate(item.Prefab);
                    }

                    // The initializer runs before the handle is marked complete and before its
                    // callback.
                    handle.Initializer.Initialize(instantiatedObject);

                    handle.IsCompleted = true;
                    // Recorded with its key so that Release can return it to that key's pool.
                    _activeObjects.Add(instantiatedObject, handle.Request.Key);
                    // Callback exceptions are logged, so one failing caller does not stop the
                    // loop.
                    try
                    {
                        handle.Callback(new ObjectLoadedEventArgs<GameObject>(instantiatedObject));
                    }
                    catch (Exception ex)
                    {
                        UnityEngine.Debug.LogException(ex);
                    }

                    ++instantiatedObjectsCount;
                    avgValuePerObject = (float)stopWatch.ElapsedMilliseconds / (float)instantiatedObjectsCount;

                    coroutineStopwatch.Reset();
                    coroutineStopwatch.Start();
                }

                stopWatch.Stop();

                // Yields one frame even when nothing was done, which keeps the coroutine idling
                // until the timeout.
                yield return null;
            }

            _isCoroutineActive = false;
        }
	}
}
