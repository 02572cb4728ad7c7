/*
 * Keeps loaded assets in memory under lower-cased names, each tracked with the referrers that hold
 * it, and loads missing assets from asset bundles through a capped pool of main-thread coroutines.
 * Add and Get both register the caller's referrer. Unload removes one referrer per key and evicts
 * an entry once it is free, and UnloadUnusedResources sweeps entries that have no references, up
 * to a given priority. GetAssetsFromBundles serves cached assets at once and queues the rest. A
 * name-keyed queue plus an ordered key list feeds coroutines, and each coroutine drains that queue
 * until it is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrideRen.ResourceSystem.Utils;
using UnityEngine;

namespace PrideRen.ResourceSystem
{
    internal class AssetMemoryCache : IAssetMemoryCache
    {
        /// <summary>
        /// Cached entries keyed by lower-cased asset name; this dictionary is also the monitor
        /// locked around every access to it.
        /// </summary>
        private readonly Dictionary<string, AssetReferenceInfo> _assetInfosCache;
        /// <summary>
        /// Pending loads keyed by lower-cased name, so repeated requests for one name share an
        /// entry; locked on itself, together with _loadingAssets.
        /// </summary>
        private readonly Dictionary<string, AssetLoadingInfo> _loadingQueue;
        /// <summary>
        /// Keys of _loadingQueue in the order they were queued, since the dictionary keeps no
        /// order; TryGetNextQueuedElement takes from the front, so loading is first-in first-out.
        /// </summary>
        private readonly List<string> _loadingAssets = new List<string>();
        /// <summary>
        /// Number of LoadAssetCoroutine instances scheduled and not yet finished; it rises when one
        /// is scheduled, not when it begins, and falls when a coroutine finds the queue empty or
        /// hits a missing asset.
        /// </summary>
        private int _activeAssetLoadings;

        public AssetMemoryCache(int maxActiveAssetsLoadings)
        {
            MaxActiveAssetLoadings = maxActiveAssetsLoadings;
            _activeAssetLoadings = 0;
            _loadingQueue = new Dictionary<string, AssetLoadingInfo>();
            _assetInfosCache = new Dictionary<string, AssetReferenceInfo>();
        }

        /// <summary>
        /// Cap on concurrent loader coroutines; with 0, nothing queued is ever started, and a new
        /// value only matters at the next StartLoadAssetCoroutine call.
        /// </summary>
        public int MaxActiveAssetLoadings { get; set; }

        public void Add(ReferenceInfo referenceInfo, string key, object data,
            ResourcesPriority priority = ResourcesPriority.Normal)
        {
            // A null referenceInfo makes the call do nothing, so no entry is created.
            if (referenceInfo == null)
            {
                return;
            }
            key = key.ToLower();

            lock (_assetInfosCache)
            {
                AssetReferenceInfo assetReferenceInfo;
                // If the key is already cached, the new data and priority are ignored and only the
                // referrer is added to the existing entry.
                if (!_assetInfosCache.TryGetValue(key, out assetReferenceInfo))
                {
                    assetReferenceInfo = new AssetReferenceInfo(data, priority);
                    _assetInfosCache.Add(key, assetReferenceInfo);
                }

                AddReference(referenceInfo, assetReferenceInfo);
            }
        }

        /// <summary>
        /// Returns null for an unknown key; a hit also registers referenceInfo, so that referrer
        /// must later be unloaded before the entry can be evicted.
        /// </summary>
        public object Get(string key, ReferenceInfo referenceInfo)
        {
            key = key.ToLower();

            object result = null;
            lock (_assetInfosCache)
            {
                if (ContainsNoLock(key))
                {
                    var assetInfo = _assetInfosCache[key];
                    AddReference(referenceInfo, assetInfo);
                    result = assetInfo.Data;
                }
            }
            return result;
        }

        /// <summary>
        /// ContainsNoLock lower-cases the key, so this is case-insensitive like Add and Get; unlike
        /// Get, it adds no reference.
        /// </summary>
        public bool Contains(string key)
        {
            lock (_assetInfosCache)
            {
                return ContainsNoLock(key);
            }
        }

        public bool InUse(string key)
        {
            key = key.ToLower();
            lock (_assetInfosCache)
            {
                // Locks are taken cache first, then queue.
                lock (_loadingQueue)
                {
                    // An asset counts as in use while cached or still waiting in the queue; an
                    // item a loader coroutine has already taken is in neither until its callback
                    // adds it.
                    return ContainsNoLock(key) || _loadingQueue.ContainsKey(key);
                }
            }
        }

        public void GetAssetsFromBundles(Dictionary<AssetInfo, AssetBundle> assetFromBundleMap,
            Action<Dictionary<AssetInfo, UnityEngine.Object>> onDone,
            Action<float> onProgress, ReferenceInfo referenceInfo, ResourcesPriority priority)
        {
            if (assetFromBundleMap == null)
            {
                throw new ArgumentNullException("assetFromBundleMap");
            }
            // Null keys or null bundles are reported under the same parameter name as a null map.
            if (assetFromBundleMap.Keys.Any(assetInfo => assetInfo == null))
            {
                throw new ArgumentNullException("assetFromBundleMap");
            }
            if (assetFromBundleMap.Values.Any(bundleInfo => bundleInfo == null))
            {
                throw new ArgumentNullException("assetFromBundleMap");
            }
            if (referenceInfo == null)
            {
                throw new ArgumentNullException("referenceInfo");
            }
            if (referenceInfo.Referrer == null)
            {
                throw new ArgumentNullException("referenceInfo.Referrer");
            }
            if (onDone == null)
            {
                throw new ArgumentNullException("onDone");
            }

            // Both dictionaries are captured by the closures below and hold state for this call
            // only; the call is complete when results has one entry per map key.
            var results = new Dictionary<AssetInfo, UnityEngine.Object>(assetFromBundleMap.Count);
            var assetsProgress = new Dictionary<AssetInfo, float>(assetFromBundleMap.Count);

            Action checkAllRequestsDone = () =>
            {
                // Runs after each asset, but only the arrival that brings results up to the map's
                // count reports progress 1 and invokes onDone.
                if (results.Count != assetFromBundleMap.Count)
                    return;
                if (onProgress != null) onProgress(1f);
                onDone(results);
            };

            Action<AssetInfo, float> onAssetProgress = (assetInfo, progress) =>
            {
                assetsProgress[assetInfo] = progress;
                // Overall progress is the mean over all map entries, with unseen assets counting
                // as 0: with 4 assets, one done and one at 0.5, the report is 1.5 / 4 = 0.375.
                var total = 0f;
                foreach (var value in assetsProgress.Values)
                {
                    total += value;
                }
                if (onProgress != null) onProgress(total / assetFromBundleMap.Count);
            };

            // A loaded asset is cached with this referrer before it is counted, so it is in the
            // cache when onDone runs. A missing one (null) is counted but not cached.
            Action<AssetInfo, UnityEngine.Object> onAssetLoaded = (assetInfo, assetObject) =>
            {
                if (assetObject != null)
                    Add(referenceInfo, assetInfo.Name, assetObject, priority);
                onAssetProgress(assetInfo, 1f);
                results.Add(assetInfo, assetObject);
                checkAllRequestsDone();
            };

            // An empty map still gets onDone, synchronously and with an empty dictionary.
            if (assetFromBundleMap.Count == 0)
            {
                checkAllRequestsDone();
                return;
            }
            foreach (var assetInfoAssetBundle in assetFromBundleMap)
            {
                var assetInfo = assetInfoAssetBundle.Key;
                var bundle = assetInfoAssetBundle.Value;
                // Cached assets complete synchronously inside this loop and gain the referrer
                // through Get; only misses are queued.
                if (Contains(assetInfo.Name))
                {
                    var obj = Get(assetInfo.Name, referenceInfo);
                    onAssetLoaded(assetInfo, obj as UnityEngine.Object);
                    continue;
                }
                // Each miss tries to start another loader; once the cap is reached
                // StartLoadAssetCoroutine declines, and the running coroutines pick up the
                // remaining entries.
                AddToQueue(assetInfo, bundle, onAssetLoaded, onProgress);
                StartLoadAssetCoroutine();
            }
        }

        /// <summary>
        /// Only keys that exist and are held by referenceInfo are touched; every equal reference is
        /// removed, and the entry is evicted when IsFree reports it free. The returned keys are
        /// lower-cased, not as passed in.
        /// </summary>
        public List<string> Unload(ReferenceInfo referenceInfo, List<string> keys)
        {
            var unloadedAssetsKeys = new List<string>();
            lock (_assetInfosCache)
            {
                for (int i = keys.Count, j = 0; j < i; j++)
                {
                    string assetKey = keys[j];
                    string key = assetKey.ToLower();
                    if (!ContainsNoLock(key))
                    {
                        continue;
                    }
                    AssetReferenceInfo assetReferenceInfo = _assetInfosCache[key];
                    if (!assetReferenceInfo.ContainsReference(referenceInfo))
                    {
                        continue;
                    }
                    assetReferenceInfo.RemoveReference(referenceInfo);
                    if (assetReferenceInfo.IsFree())
                    {
                        _assetInfosCache.Remove(key);
                        unloadedAssetsKeys.Add(key);
                    }
                }
            }
            return unloadedAssetsKeys;
        }

        /// <summary>
        /// Evicts and returns entries with no references at all and a priority at or below the
        /// given one; unlike Unload, it keeps entries whose remaining referrers are all null.
        /// </summary>
        public List<string> UnloadUnusedResources(ResourcesPriority priority)
        {
            lock (_assetInfosCache)
            {
                // ToList materialises the keys before removal, because removing from a dictionary
                // while enumerating its keys throws.
                var releasKeys = _assetInfosCache.Keys.Where(assetName =>
                {
                    var assetInfo = _assetInfosCache[assetName];
                    return assetInfo.ReferenceInfos.Count == 0 && assetInfo.Priority <= priority;
                }).ToList();

                for (int i = releasKeys.Count, j = 0; j < i; j++)
                {
                    var key = releasKeys[j];
                    _assetInfosCache.Remove(key);
                }

                return releasKeys;
            }
        }

        /// <summary>
        /// Clears only the cache; queued and running loads carry on, and their results are added
        /// again when they finish.
        /// </summary>
        public void UnloadAll()
        {
            lock (_assetInfosCache)
            {
                _assetInfosCache.Clear();
            }
        }

        private bool ContainsNoLock(string key)
        {
            key = key.ToLower();
            return _assetInfosCache.ContainsKey(key);
        }

        /// <summary>
        /// Reports 0 progress first. If the name is already pending, onDone is appended to that
        /// entry's OnLoaded list instead of queueing a second load, and the first request's bundle
        /// and progress callback stay in use.
        /// </summary>
        private void AddToQueue(AssetInfo assetInfo, AssetBundle assetBundle,
            Action<AssetInfo, UnityEngine.Object> onDone, Action<float> onProgress)
        {
            if (onProgress != null)
            {
                onProgress(0f);
            }

            var key = assetInfo.Name.ToLower();

            lock (_loadingQueue)
            {
                if (_loadingQueue.ContainsKey(key))
                {
                    _loadingQueue[key].OnLoaded.Add(onDone);
                }
                else
                {
                    _loadingQueue.Add(key, new AssetLoadingInfo(assetInfo, assetBundle, onDone, onProgress));
                    _loadingAssets.Add(key);
                }
            }
        }

        /// <summary>
        /// Starts at most one coroutine per call, and only while below MaxActiveAssetLoadings;
        /// CoroutineManager starts it on its next LateUpdate.
        /// </summary>
        private void StartLoadAssetCoroutine()
        {
            if (_activeAssetLoadings < MaxActiveAssetLoadings && _loadingQueue.Count > 0)
            {
                _activeAssetLoadings++;
                SingletonBehaviour<CoroutineManager>.Instance.StartCoroutineInMainThread(LoadAssetCoroutine());
            }
        }

        /// <summary>
        /// Takes the oldest key under the queue lock and removes it from both collections, so a
        /// later AddToQueue for that name creates a new entry.
        /// </summary>
        private bool TryGetNextQueuedElement(out AssetLoadingInfo queuedItem)
        {
            queuedItem = null;
            lock (_loadingQueue)
            {
                if (_loadingAssets.Count == 0)
                {
                    return false;
                }
                var assetKey = _loadingAssets[0];
                queuedItem = _loadingQueue[assetKey];
                _loadingQueue.Remove(assetKey);
                _loadingAssets.Remove(assetKey);
            }
            return true;
        }

        /// <summary>
        /// Loads queued assets one after another until the queue is empty, then frees its slot; the
        /// current request's progress goes straight to that entry's onProgress, not through the
        /// averaged per-call figure.
        /// </summary>
        private IEnumerator LoadAssetCoroutine()
        {
            AssetLoadingInfo queuedItem;
            while (TryGetNextQueuedElement(out queuedItem))
            {
                if (queuedItem == null)
                {
                    continue;
                }
                var assetInfo = queuedItem.AssetInfo;
                var assetBundle = queuedItem.AssetBundle;
                var onProgress = queuedItem.OnProgress;

                var loadRequest = assetBundle.LoadAssetAsync(assetInfo.Name);

                while (!loadRequest.isDone)
                {
                    if (onProgress != null)
                    {
                        onProgress(loadRequest.progress);
                    }
                    yield return null;
                }

                // A missing asset is completed with null, then raised as an exception that names
                // both the asset and its bundle.
                if (!loadRequest.isDone || loadRequest.asset == null)
                {
                    _activeAssetLoadings--;
                    StartLoadAssetCoroutine();
                    lock (_loadingQueue)
                    {
                        queuedItem.Complete(assetInfo, null);
                    }
                    throw new NullReferenceException(string.Format(
                        "'{0}' can't be loaded from bundle '{1}'.", assetInfo.Name, assetBundle.name));
                }

                lock (_loadingQueue)
                {
                    queuedItem.Complete(assetInfo, loadRequest.asset);
                }
                yield return null;
            }
            _activeAssetLoadings--;
        }

        /// <summary>
        /// References are compared with Equals, so adding an equal ReferenceInfo twice keeps a
        /// single entry.
        /// </summary>
        private void AddReference(ReferenceInfo referenceInfo, AssetReferenceInfo assetReferenceInfo)
        {
            if (!assetReferenceInfo.ContainsReference(referenceInfo))
            {
                assetReferenceInfo.AddReference(referenceInfo);
            }
        }
    }
}
