using System.Collections.Generic;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.BundleLoading;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Controllers
{
    /// <summary>
    ///     Controler for managing bundles.
    /// </summary>
    public class BundlesController : ControllerBase
    {
        public BundlesController(ResourceStorage storage)
            : base(storage)
        {
        }

        /// <summary>
        ///     Request asynchronous bundle download
        /// </summary>
        /// <param name="bundleName">Bundle name</param>
        /// <returns>Asynchronous bundle download request</returns>
        public IAsyncRequest<string> DownloadBundle(string bundleName)
        {
            // Looks up the bundle info by name, then uses the BundleInfo overload so both paths
            // share one download route.
            var bundleInfo = Storage.Manifest.GetBundleInfo(bundleName);
            return DownloadBundle(bundleInfo);
        }

        /// <summary>
        ///     Request asynchronous bundle download
        /// </summary>
        /// <param name="bundleInfo">Bundle information</param>
        /// <returns>Asynchronous bundle download request</returns>
        public IAsyncRequest<string> DownloadBundle(BundleInfo bundleInfo)
        {
            return Storage.BundlesLoader.DownloadBundle(bundleInfo);
        }

        /// <summary>
        ///     Request asynchronous bundles list download
        /// </summary>
        /// <param name="bundleNames">Bundle names</param>
        /// <returns>Asynchronous bundles list download request</returns>
        public BundlesListDownloadRequest DownloadBundles(IEnumerable<string> bundleNames)
        {
            var bundleInfos = Storage.Manifest.GetBundleInfos(bundleNames);
            return DownloadBundles(bundleInfos);
        }

        /// <summary>
        ///     Request asynchronous bundles list download
        /// </summary>
        /// <param name="bundleInfos">List of bundle names</param>
        /// <returns>Asynchronous bundles list download request</returns>
        public BundlesListDownloadRequest DownloadBundles(IEnumerable<BundleInfo> bundleInfos)
        {
            return Storage.BundlesLoader.DownloadBundles(bundleInfos);
        }

        /// <summary>
        ///     Request the download of all existing bundles
        /// </summary>
        /// <returns>Asynchronous bundles list download request</returns>
        public BundlesListDownloadRequest DownloadAllBundles()
        {
            // Only bundles missing from the cache are requested, so bundles already cached are not
            // downloaded again.
            var bundleInfos = GetBundlesNotInCache();
            return DownloadBundles(bundleInfos);
        }

        /// <summary>
        ///     Request asynchronous bundle loading. After loading, bundle will be in memory.
        /// </summary>
        /// <param name="bundleName">Bundle name</param>
        /// <returns>Asynchronous bundle load request</returns>
        public BundleRequest LoadBundle(string bundleName)
        {
            var bundleInfo = Storage.Manifest.GetBundleInfo(bundleName);
            return LoadBundle(bundleInfo);
        }

        /// <summary>
        ///     Request asynchronous bundle loading. After loading, bundle will be in memory.
        /// </summary>
        /// <param name="bundleInfo">Bundle information</param>
        /// <returns>Asynchronous bundle load request</returns>
        public BundleRequest LoadBundle(BundleInfo bundleInfo)
        {
            return Storage.BundlesLoader.LoadBundle(bundleInfo);
        }

        /// <summary>
        ///     Request asynchronous bundle list loading. After loading, bundles will be in memory.
        /// </summary>
        /// <param name="bundleNames">Bundle names</param>
        /// <returns>Asynchronous bundle list load request</returns>
        public AsyncRequestList<BundleRequest, AssetBundle> LoadBundles(IEnumerable<string> bundleNames)
        {
            var bundleInfos = Storage.Manifest.GetBundleInfos(bundleNames);
            return LoadBundles(bundleInfos);
        }

        /// <summary>
        ///     Request asynchronous bundle list loading. After loading, bundles will be in memory.
        /// </summary>
        /// <param name="bundleInfos">List of bundles information</param>
        /// <returns>Asynchronous bundle list load request</returns>
        public AsyncRequestList<BundleRequest, AssetBundle> LoadBundles(IEnumerable<BundleInfo> bundleInfos)
        {
            return Storage.BundlesLoader.LoadBundles(bundleInfos);
        }

        /// <summary>
        ///     Request the loading of all existing bundles.
        /// </summary>
        /// <returns>Asynchronous bundles list download request</returns>
        public AsyncRequestList<BundleRequest, AssetBundle> LoadAllBundles()
        {
            // Unlike DownloadAllBundles, every bundle in the manifest is passed to the loader,
            // with no filtering.
            var bundleInfos = Storage.Manifest.BundleInfos.Values;
            return Storage.BundlesLoader.LoadBundles(bundleInfos);
        }

        /// <summary>
        ///     Unloads bundle from memory
        /// </summary>
        /// <param name="bundleName">Bundle name</param>
        /// <param name="unloadAllLoadedObjects">If 'true' all objects, that were loaded from this bundle, will be also unloaded</param>
        /// <returns>True, if unloading was successful</returns>
        public bool Unload(string bundleName, bool unloadAllLoadedObjects = true)
        {
            // By default the objects loaded from the bundle are unloaded too; pass false to keep
            // instances that are still in use.
            return Storage.BundlesLoader.UnloadBundle(bundleName, unloadAllLoadedObjects);
        }


        #region Private Methods


        /// <summary>
        ///     Returns list, that contains bundles, that is not in cache
        /// </summary>
        /// <returns>List of bundles</returns>
        private List<BundleInfo> GetBundlesNotInCache()
        {
            var bundlesNotInCache = new List<BundleInfo>();

            foreach (var bundle in Storage.Manifest.BundleInfos.Values)
            {
                // Cache here means stored locally, which differs from being loaded in memory (see
                // GetBundlesNotIMemory).
                if (!Storage.BundlesLoader.IsBundleInCache(bundle))
                {
                    bundlesNotInCache.Add(bundle);
                }
            }
            return bundlesNotInCache;
        }

        /// <summary>
        ///     Returns list, that contains bundles, that are not in memory
        /// </summary>
        /// <returns>List of bundles</returns>
        private List<BundleInfo> GetBundlesNotIMemory()
        {
            var result = new List<BundleInfo>();

            foreach (var bundle in Storage.Manifest.BundleInfos.Values)
            {
                if (!Storage.BundlesLoader.IsBundleInMemory(bundle))
                {
                    result.Add(bundle);
                }
            }

            return result;
        }
        #endregion
    }
}
