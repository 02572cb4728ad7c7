using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.Common;
using GARDETOR.Common.Utils;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.AssetsCache;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.Controllers
{
    /// <summary>
    ///      Controller for asset cache management.
    /// </summary>
    public class AssetCacheController : ControllerBase
    {
        /// <summary>
        ///     .ctor
        /// </summary>
        /// <param name="storage">Resource storage</param>
        internal AssetCacheController(ResourceStorage storage)
            : base(storage)
        {
        }

        /// <summary>
        ///     Request asynchronous load of the asset.<para />
        ///     After you will call this method, the asset will be cached in memory and you
        ///     will get an inexhaustible request. Future calls of this method
        ///     will return the returned instance from the well. To get the asset itself,
        ///     use the method 'LoadAsset (Inexhaustible Request request)'.
        /// </summary>
        /// <typeparam name="T">Type of asset</typeparam>
        /// <param name="assetName">Name of asset</param>
        /// <param name="referrer">object with which you want to associate the asset. Assets are always cached in memory. This parameter allows you to unload an asset with a specific object and its dependencies.</param>
        /// <returns>Inexhaustible Request</returns>
        public AssetRequest<T> LoadAsset<T>(string assetName, GameObject referrer)
        {
            // The storage returns the request; registration is attached below so the referrer only
            // ties itself to the asset once loading succeeds.
            var request = Storage.Assets.LoadAsset<T>(assetName);

            // Registration waits for the Resolved state, so a failed load leaves no reference for
            // this referrer in the memory cache.
            request.AddStateChangedHandler(r =>
            {
                if (request.Resolved)
                {
                    var manifest = Storage.Manifest;
                    // The asset and every dependency are registered under the same referrer, so
                    // unloading that referrer later can release the whole set.
                    foreach (var asset in manifest.GetAssetWithDependencies(request.Args.AssetInfo))
                    {
                        Register(referrer, asset.Name);
                    }
                }
            }, AsyncRequestState.Resolved);

            return request;
        }

        /// <summary>
        ///     Request asynchronous load of the assets.<para />
        ///     After you will call this method, the assets will be cached in memory and you
        ///     will get an inexhaustible request. Future calls of this method
        ///     will return the returned instance from the well. To get the asset itself,
        ///     use the method 'LoadAsset (Inexhaustible Request request)'.
        /// </summary>
        /// <typeparam name="T">Type of asset</typeparam>
        /// <param name="keys">Names of assets</param>
        /// <param name="referrer">object with which you want to associate the asset. Assets are always cached in memory. This parameter allows you to unload an asset with a specific object and its dependencies.</param>
        /// <returns>Inexhaustible Request</returns>
        public AsyncRequestList<AssetRequest<T>, T> LoadAssets<T>(IEnumerable<string> keys, GameObject referrer)
        {
            var requestList = Storage.Assets.LoadAssets<T>(keys);

            // The step handler runs once per request in the list, so each resolved asset registers
            // its own dependencies independently of the others.
            requestList.AddStepHandler(r =>
            {
                // Requests that fail inside the list are skipped, so only resolved assets add
                // references.
                if (r.Resolved)
                {
                    var manifest = Storage.Manifest;
                    foreach (var asset in manifest.GetAssetWithDependencies(r.Args.AssetInfo))
                    {
                        Register(referrer, asset.Name);
                    }
                }
            });

            return requestList;
        }

        /// <summary>
        ///     Request asynchronous load of the specified scene.
        /// </summary>
        /// <param name="sceneName">Name of scene</param>
        /// <param name="loadMode">Load mode of scene</param>
        /// <param name="referrer">object with which you want to associate the asset. Assets are always cached in memory. This parameter allows you to unload an asset with a specific object and its dependencies.</param>
        /// <returns>Scene loading request</returns>
        public SceneLoadingRequest LoadScene(string sceneName, LoadSceneMode loadMode, GameObject referrer)
        {
            var request = Storage.Scenes.LoadScene(sceneName, loadMode);

            // The handler fires only on a Resolved finish, so a scene that fails to load registers
            // nothing.
            request.AddStateChangedHandler(r =>
            {
                // The scene name itself is registered as well as its dependencies, because scene
                // keys are also looked up in the memory cache when bundles are released.
                Register(referrer, sceneName);

                var manifest = Storage.Manifest;
                foreach (var asset in manifest.GetSceneDependencies(request.SceneInfo))
                {
                    Register(referrer, asset.Name);
                }
            }, AsyncRequestFinishResult.Resolved);

            return request;
        }

        /// <summary>
        ///     Checks if the asset or scene is in memory cache
        /// </summary>
        /// <param name="assetName">Asset key</param>
        /// <returns>Checking result</returns>
        public bool InCache(string assetName)
        {
            return Storage.AssetMemoryCache.Contains(assetName);
        }

        /// <summary>
        ///     Clears memory cache
        /// </summary>
        public void ClearCache()
        {
            Storage.AssetMemoryCache.Clear();
        }

        /// <summary>
        ///     Unloads the asest and its dependencies, from the memory cache
        /// </summary>
        /// <param name="referrer">object that was provided to the load request</param>
        /// <param name="key">Asset or scene key</param>
        public void Unload(GameObject referrer, string key)
        {
            // The reference info pairs the key with the referrer, so only the references this
            // referrer made under this key are removed.
            UnloadWithDependencies(key, new ReferenceInfo(key, referrer));
        }

        public void UnloadScene(GameObject referrer, string key)
        {
            UnloadSceneWithDependencies(key, new ReferenceInfo(key, referrer));
        }

        #region Private Methods

        /// <summary>
        ///     Unloads all assets, that are associated with the provided object
        /// </summary>
        /// <param name="referrer">Object the assets are associated with</param>
        public void Unload(GameObject referrer)
        {
            // A null referrer throws, so that a missing object is never treated as a key.
            if (referrer == null)
            {
                throw new ArgumentNullException("referrer");
            }

            // Remove returns the names whose references were dropped; only those names are checked
            // for bundles that can be released.
            var list = Storage.AssetMemoryCache.Remove(referrer);

            UnloadUnusedBundles(list);
        }

        /// <summary>
        ///     Unloads all unused assets from the memory cache with not lower priority than the specified parameter
        /// </summary>
        /// <param name="priority">Minimal priority of unloading assets</param>
        public void UnloadUnusedResources(Priority priority = Priority.Low)
        {
            // The cache decides which entries are unused for the given priority; bundles are then
            // freed from the names it returns.
            var list = Storage.AssetMemoryCache.RemoveUnusedAssets(priority);
            UnloadUnusedBundles(list);
        }

        /// <summary>
        ///     Registers the asset in memory cache
        /// </summary>
        /// <param name="referrer">object with which you want to associate the asset. Assets are always cached in memory. This parameter allows you to unload an asset with a specific object and its dependencies.</param>
        /// <param name="key">Asset key</param>
        private void Register(GameObject referrer, string key)
        {
            Storage.AssetMemoryCache.Add(new ReferenceInfo(key, referrer), key);
        }

        /// <summary>
        ///     Unloads all unused bundles by the list of the assets, that are scheduled for unloading,
        ///     from the memory cache and also unloads memory and also unloads all bundles with unused assets
        /// </summary>
        /// <param name="assetsToUnload">Name list of the assets</param>
        private void UnloadUnusedBundles(List<string> assetsToUnload)
        {
            var bundleNamesToUnload = new HashSet<string>();

            // A name is skipped when it is in neither the asset nor the scene table, since no
            // bundle can be found for it.
            for (int i = 0, cnt = assetsToUnload.Count; i < cnt; ++i)
            {
                var assetOrSceneName = assetsToUnload[i];
                if (!Storage.Manifest.AssetInfos.ContainsKey(assetOrSceneName) && !Storage.Manifest.SceneInfos.ContainsKey(assetOrSceneName))
                {
                    continue;
                }

                var bundleInfo = Storage.Manifest.GetBundleByAssetName(assetOrSceneName);
                var bundleName = bundleInfo.Name;
                // A bundle is unloaded only when it is not already queued, none of its assets is
                // still cached, and the assets loader reports it unused. One cached asset keeps
                // the whole bundle loaded.
                if (bundleNamesToUnload.Contains(bundleName) || !AllAssetsNotInCache(bundleInfo.AssetInfos) || Storage.AssetsLoader.HasBundleInUse(bundleName))
                {
                    continue;
                }

                bundleNamesToUnload.Add(bundleName);
            }

            // Unloading happens only after all names are checked, so every bundle is unloaded once
            // even when several names map to it.
            foreach (var bundleName in bundleNamesToUnload)
            {
                Storage.BundlesLoader.UnloadBundle(bundleName);
            }
        }

        /// <summary>
        ///     Checks if all assets is not chached in memory cache
        /// </summary>
        /// <param name="assetNames">List of the assets</param>
        /// <returns>Checking result</returns>
        private bool AllAssetsNotInCache(List<string> assetNames)
        {
            // An empty list returns true, so a bundle listing no assets counts as free.
            for (var i = 0; i < assetNames.Count; i++)
            {
                if (InCache(assetNames[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        ///     Unload all assets and their dependencies, that are related with the specified key
        /// </summary>
        /// <param name="assetKey">Custom asset key</param>
        /// <param name="referenceInfo"> Reference info, that assets were cached by</param>
        private void UnloadWithDependencies(string assetKey, ReferenceInfo referenceInfo)
        {
            // The work is dispatched, so the exceptions below are thrown inside the dispatched
            // action and not to the caller of Unload.
            Dispatcher.Dispatch(() =>
            {
                if (referenceInfo == null)
                {
                    throw new ArgumentNullException("referenceInfo");
                }

                // Lookups use the lower-cased key, but the key is passed to Unload unchanged, as
                // given.
                if (Storage.Manifest.GetBundleByAssetName(assetKey.ToLower()) == null)
                {
                    throw new BundleInfoNotFoundException("No such asset to unload:" + assetKey);
                }

                AssetInfo assetInfo;
                if (!Storage.Manifest.AssetInfos.TryGetValue(assetKey.ToLower(), out assetInfo))
                {
                    throw new AssetInfoNotFoundException("No such asset to unload:" + assetKey);
                }

                var list = Storage.Manifest.GetAssetWithDependenciesNames(assetInfo);

                Unload(list, referenceInfo, assetKey);
            });

        }

        /// <summary>
        /// Works like UnloadWithDependencies but reads the scene table and scene dependency names.
        /// </summary>
        private void UnloadSceneWithDependencies(string sceneKey, ReferenceInfo referenceInfo)
        {
            Dispatcher.Dispatch(() =>
            {
                if (referenceInfo == null)
                {
                    throw new ArgumentNullException("referenceInfo");
                }

                if (Storage.Manifest.GetBundleByAssetName(sceneKey.ToLower()) == null)
                {
                    throw new BundleInfoNotFoundException("No such scene to unload:" + sceneKey);
                }

                SceneInfo sceneInfo;
                if (!Storage.Manifest.SceneInfos.TryGetValue(sceneKey.ToLower(), out sceneInfo))
                {
                    throw new SceneInfoNotFoundException("No such scene to unload:" + sceneKey);
                }

                var list = Storage.Manifest.GetSceneWithDependenciesNames(sceneInfo);

                Unload(list, referenceInfo, sceneKey);
            });
        }

        /// <summary>
        ///     Unload all assets and their dependencies, that are related with the specified keys
        /// </summary>
        /// <param name="assetKeys">Custom keys</param>
        /// <param name="referenceInfo">Reference info, that assets were cached by</param>
        /// <param name="assetKey">Key of the asset or scene being unloaded</param>
        private void Unload(List<string> assetKeys, ReferenceInfo referenceInfo, string assetKey)
        {
            if (referenceInfo == null)
            {
                throw new ArgumentNullException("referenceInfo");
            }

            // References are dropped before the pending-request check, so they are removed even
            // when bundle unloading is skipped.
            var assetsToUnload = Storage.AssetMemoryCache.Remove(referenceInfo, assetKeys);

            // While a request for this key is still pending, its bundles stay loaded because the
            // running load still needs them.
            if (Storage.AssetsLoader.HasAssetRequest(assetKey))
            {
                return;
            }

            UnloadUnusedBundles(assetsToUnload);
        }

        #endregion
    }
}
