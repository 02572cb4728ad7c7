/*
 * Loads cached bundle files into memory as AssetBundles and keeps them by bundle name.
 * LoadBundleToMemory answers at once from the dictionary when it can. Otherwise it registers a
 * caller-facing request under the bundle name on a producer-consumer queue, whose factory is
 * CreateRequest. CreateRequest runs AssetBundle.LoadFromFileAsync and waits for it in a coroutine.
 * UnloadBundle removes only bundles that are in the dictionary and have no running worker in the
 * queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GI.Common.Collections;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.RoutineWork;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Loaders.Bundles
{
    public class BundleMemoryLoader
    {
        /// <summary>
        /// Bundles currently loaded, keyed by bundle name. AddBundle fills it and RemoveBundle
        /// empties it.
        /// </summary>
        private ConcurrentDictionary<string, AssetBundle> _bundlesInMemory;
        private readonly ProducerConsumerController<string> _requestLoadingQueue;

        public int BundlesInMemoryCount
        {
            get { return _bundlesInMemory.Count; }
        }

        /// <summary>
        /// Each call returns a new list that is a snapshot of the names.
        /// </summary>
        public List<string> BundlesInMemory
        {
            get { return _bundlesInMemory.Keys.ToList(); }
        }

        public List<string> LoadingBundles
        {
            get { return _requestLoadingQueue.RequestsPool.GetRunningKeys(); }
        }

        public BundleMemoryLoader(int maxRequestsCount)
        {
            _bundlesInMemory = new ConcurrentDictionary<string, AssetBundle>();

            // This queue is built on UnityThreadAsyncProcessProvider, while
            // DownloadBundleController builds its queue on ThreadAsyncProcessProvider.
            ConsumerSettings settings = new ConsumerSettings(new UnityThreadAsyncProcessProvider())
                {MaxRunningRequestsCount = maxRequestsCount, UseDispatcher = true};

            _requestLoadingQueue = new ProducerConsumerController<string>("load_bundles_to_memory_loader", settings);
        }

        public bool IsBundleInMemory(string bundleName)
        {
            AssetBundle _;
            return TryGetBundleFromMemory(bundleName, out _);
        }

        public bool TryGetBundleFromMemory(string bundleName, out AssetBundle bundle)
        {
            return _bundlesInMemory.TryGetValue(bundleName, out bundle);
        }

        public IAsyncRequest<AssetBundle> LoadBundleToMemory(BundleInfo bundleInfo, string bundleCachePath)
        {
            // Bad arguments come back as already failed requests rather than as exceptions, unlike
            // DownloadBundleController, which throws.
            if (bundleInfo == null)
            {
                return AsyncRequest<AssetBundle>.GetFailed(new ArgumentNullException("bundleInfo"));
            }

            if (string.IsNullOrEmpty(bundleCachePath))
            {
                return AsyncRequest<AssetBundle>.GetFailed(
                    new ArgumentException("Cache path to bundle can't be null or empty"));
            }

            string name = bundleInfo.Name;

            AssetBundle assetBundle;
            // A bundle already in memory resolves immediately, without touching the queue.
            if (this.TryGetBundleFromMemory(name, out assetBundle))
            {
                return AsyncRequest<AssetBundle>.GetResolved(assetBundle);
            }

            AsyncRequest<AssetBundle> asyncRequest = new AsyncRequest<AssetBundle>();

            // The request returned to the caller is registered under the bundle name. The factory
            // lambda builds the worker that does the load through CreateRequest.
            _requestLoadingQueue.RegisterRequest(name, asyncRequest, () => this.CreateRequest(name, bundleCachePath));

            return asyncRequest;
        }

        public bool UnloadBundle(string bundleName, bool unloadAllLoadedObjects = true)
        {
            AssetBundle assetBundle;
            // A bundle the queue still has a worker for is left alone. False is returned both in
            // that case and for a bundle that is not in memory.
            if (this.TryGetBundleFromMemory(bundleName, out assetBundle) && !_requestLoadingQueue.RequestsPool.HasWorker(bundleName))
            {
                // unloadAllLoadedObjects is passed to AssetBundle.Unload; with true, Unity also
                // destroys the objects loaded from the bundle.
                assetBundle.Unload(unloadAllLoadedObjects);
                this.RemoveBundle(bundleName);

                return true;
            }

            return false;
        }

        private IAsyncRequest<AssetBundle> CreateRequest(string bundleName, string bundleCachePath)
        {
            AsyncRequest<AssetBundle> request = new AsyncRequest<AssetBundle>();

            // The load begins only when the request's main process runs. LoadFromFileAsync reads
            // the file at bundleCachePath, and the coroutine task calls back once that operation
            // completes.
            request.SetMainProcess(() =>
            {
                AssetBundleCreateRequest asyncOper = AssetBundle.LoadFromFileAsync(bundleCachePath);

                RoutineManager.CreateCoroutineTask(asyncOper, () =>
                {
                    AssetBundle assetBundle = asyncOper.assetBundle;

                    // A null assetBundle means Unity could not load the file. The request fails
                    // and nothing is stored.
                    if (assetBundle == null)
                    {
                        request.Fail(new InvalidOperationException("Internal error while loading bundle from cache. Bundle may be corrupted"));
                        return;
                    }
                    
                    // The bundle is stored before the request resolves, so handlers run while
                    // IsBundleInMemory is already true.
                    this.AddBundle(bundleName, assetBundle);
                    request.Resolve(assetBundle);
				}).Start();
            });

            return request;
        }

        private void AddBundle(string bundleName, AssetBundle assetBundle)
        {
            _bundlesInMemory.Add(bundleName, assetBundle);
        }

        private void RemoveBundle(string bundleName)
        {
            _bundlesInMemory.Remove(bundleName);
        }
    }
}
