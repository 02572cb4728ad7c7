/*
 * Builds async requests that preload or load Unity scenes kept in asset bundles, using the
 * manifest, bundles, assets, scene loader and file cache of the shared ResourceStorage.
 * PreloadScene and LoadScene catch exceptions raised while building a request and return a request
 * already marked failed instead. LoadScene wraps a preload into memory and the scene load itself
 * in a two-step queue. Both public preload paths go through PreloadSceneInner, which works out the
 * bundles for the scene and its dependencies.
 */
using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Models;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.Controllers
{
    public class ScenesController : ControllerBase
    {
        public ScenesController(ResourceStorage storage) : base(storage)
        { }

        /// <summary>
        /// With loadToMemory false only the bundles are downloaded; with true the bundles and the
        /// scene's dependency assets are also loaded. Any exception from the manifest lookup or
        /// from building the request becomes a failed request.
        /// </summary>
        public ScenePreloadingRequest PreloadScene(string sceneName, bool loadToMemory = false)
        {
            try
            {
                var sceneInfo = Storage.Manifest.GetSceneInfo(sceneName);
                return PreloadSceneInner(sceneInfo, loadToMemory);
            }
            catch (Exception e)
            {
                return GetPreloadingRequestFailed(sceneName, loadToMemory, e);
            }
        }

        /// <summary>
        /// One request is added per name, in list order; a bad name adds a failed entry rather than
        /// stopping the list. The list itself is used outside any try block, so a null list throws.
        /// </summary>
        public AsyncRequestList<ScenePreloadingRequest> PreloadScenes(List<string> sceneNames, bool loadToMemory = false)
        {
            var scenePreloadingMasterRequest = new AsyncRequestList<ScenePreloadingRequest>(sceneNames.Count);
            for (var idx = 0; idx < sceneNames.Count; idx++)
            {
                var sceneName = sceneNames[idx];
                var scenePreloadingRequest = PreloadScene(sceneName, loadToMemory);
                scenePreloadingMasterRequest.AddRequest(scenePreloadingRequest);
            }
            return scenePreloadingMasterRequest;
        }

        public SceneLoadingRequest LoadScene(string sceneName, LoadSceneMode loadMode)
        {
            try
            {
                var sceneInfo = Storage.Manifest.GetSceneInfo(sceneName);

                // The factories receive the previous request but neither uses it.
                // PreloadSceneInner is called inside the first factory, not here, so it runs only
                // when the queue invokes that factory.
                var masterRequest = new AsyncRequestQueue(2);

                masterRequest.AddRequest(prevRequest =>
                {
                    // loadToMemory is forced to true, so bundles and dependency assets are
                    // requested in memory before LoadSceneAsync is created.
                    var request = PreloadSceneInner(sceneInfo, true);
                    return request;
                });

                masterRequest.AddRequest(prevRequest =>
                {
                    var request = Storage.ScenesLoader.LoadSceneAsync(sceneInfo, loadMode);
                    return request;
                });

                var fullRequest = new SceneLoadingRequest(sceneInfo, loadMode, masterRequest);
                return fullRequest;
            }
            catch (Exception e)
            {
                return GetLoadingRequestFailed(sceneName, loadMode, e);
            }
        }

        /// <summary>
        /// When the manifest is loaded and knows the scene, the check uses the scene's bundle name
        /// and its Ux, and returns false if no bundle maps to the scene. Otherwise sceneName itself
        /// is passed to the single-argument Contains.
        /// </summary>
        public bool IsSceneInFileCache(string sceneName)
        {
            if (Storage.IsManifestLoaded && Storage.Manifest.SceneInfos.ContainsKey(sceneName))
            {
                var sceneInfo = Storage.Manifest.SceneInfos[sceneName];
                var bundleInfo = Storage.Manifest.GetBundleByAssetName(sceneInfo.Name);
                return bundleInfo != null && Storage.FileCache.Contains(bundleInfo.Name, bundleInfo.Ux);
            }
            return Storage.FileCache.Contains(sceneName);
        }

        /// <summary>
        /// Unlike IsSceneInFileCache, this does not check IsManifestLoaded or ContainsKey before
        /// indexing SceneInfos. List.Contains skips bundles already collected, so scenes that map
        /// to the same bundle add it once.
        /// </summary>
        public List<BundleInfo> GetBundleInfosForScenes(IEnumerable<string> scenesListPreload)
        {
            var result = new List<BundleInfo>();
            foreach (var scene in scenesListPreload)
            {
                var sceneInfo = Storage.Manifest.SceneInfos[scene];
                var bundleInfo = Storage.Manifest.GetBundleByAssetName(sceneInfo.Name);
                if (!result.Contains(bundleInfo))
                {
                    result.Add(bundleInfo);
                }
            }
            return result;
        }

        private ScenePreloadingRequest PreloadSceneInner(SceneInfo sceneInfo, bool loadToMemory = false)
        {
            // The scene name is appended after its dependencies; for dependencies [A, B] of scene
            // S the list is [A, B, S], and bundles are resolved for all three.
            var scenes = new List<string>(sceneInfo.Dependencies) { sceneInfo.Name };
            var bundlesForLoad = Storage.Manifest.GetBundlesByAssetNames(scenes);
            // These dependency asset names are loaded only on the memory path, but they are stored
            // in the returned request on both paths.
            var sceneDependencies = Storage.Manifest.GetSceneDependenciesNames(sceneInfo);

            IAsyncRequest preloadRequest;
            if (loadToMemory)
            {
                // Bundles are requested first so that the second step asks for the dependency
                // assets after the bundle step.
                var masterRequest = new AsyncRequestQueue(2);

                masterRequest.AddRequest(prevRequest =>
                {
                    var request = Storage.Bundles.LoadBundles(bundlesForLoad);
                    return request;
                });

                masterRequest.AddRequest(prevRequest =>
                {
                    var request = Storage.Assets.LoadAssets<object>(sceneDependencies);
                    return request;
                });

                preloadRequest = masterRequest;
            }
            else
            {
                // Download-only path: the bundles are fetched, but no assets are loaded.
                preloadRequest = Storage.Bundles.DownloadBundles(bundlesForLoad);
            }

            return new ScenePreloadingRequest(sceneInfo, loadToMemory, bundlesForLoad, sceneDependencies, preloadRequest);
        }

        /// <summary>
        /// Builds a placeholder request from the name alone, with empty bundle and dependency lists
        /// and a bare master request, then fails it so the caller receives the exception through
        /// the request.
        /// </summary>
        private static ScenePreloadingRequest GetPreloadingRequestFailed(string sceneName, bool loadToMemory, Exception ex)
        {
            var result = new ScenePreloadingRequest(
                new SceneInfo(sceneName),
                loadToMemory,
                new List<BundleInfo>(),
                new List<string>(),
                new AsyncRequest("Empty master"));
            result.Fail(ex);
            return result;
        }

        /// <summary>
        /// Same as the preloading placeholder, but for a full scene load with the given mode.
        /// </summary>
        private static SceneLoadingRequest GetLoadingRequestFailed(string sceneName, LoadSceneMode loadMode, Exception ex)
        {
            var result = new SceneLoadingRequest(
                new SceneInfo(sceneName),
                loadMode,
                new AsyncRequest("Empty master"));
            result.Fail(ex);
            return result;
        }
    }
}
