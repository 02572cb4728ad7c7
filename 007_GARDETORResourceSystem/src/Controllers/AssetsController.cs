using System;
using System.Collections.Generic;
using System.Linq;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.BundleLoading;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.Controllers
{
    /// <summary>
    ///     Controller for getting assets.
    /// </summary>
    public class AssetsController : ControllerBase
    {
        public AssetsController(ResourceStorage storage)
            : base(storage)
        {
        }

        #region Async Methods
        /// <summary>
        ///     Request asynchronous load of the asset.
        /// </summary>
        /// <typeparam name="T">Type of asset</typeparam>
        /// <param name="assetName">Name of asset</param>
        /// <returns>Asynchronous asset download request</returns>
        public AssetRequest<T> LoadAsset<T>(string assetName)
        {
            // Any manifest lookup failure is turned into a failed request instead of an exception,
            // so callers always get a request back.
            try
            {
                var manifest = Storage.Manifest;
                var assetInfo = manifest.GetAssetInfo(assetName);
                var bundleInfo = manifest.GetBundleByAssetName(assetName);
                var bundles = manifest.GetBundleWithDependencies(assetInfo);

                return Storage.AssetsLoader.LoadAsset<T>(assetInfo, bundleInfo, bundles);
            }
            catch (Exception ex)
            {
                return GetFailedAssetRequest<T>(ex, assetName);
            }
        }

        /// <summary>
        ///     Request asynchronous load of the assets.
        /// </summary>
        /// <typeparam name="T">Type of asset</typeparam>
        /// <param name="keys">Names of assets</param>
        /// <returns>Asynchronous asset download request list</returns>
        public AsyncRequestList<AssetRequest<T>, T> LoadAssets<T>(IEnumerable<string> keys)
        {
            try
            {
                // The list starts with capacity 0 and grows as requests are added.
                var result = new AsyncRequestList<AssetRequest<T>, T>(0);

                foreach (var key in keys)
                {
                    // LoadAsset does not throw for a bad key; it adds a failed request, so one
                    // unknown name does not fail the whole list.
                    var request = LoadAsset<T>(key);
                    result.AddRequest(request);
                }

                return result;
            }
            catch (Exception ex)
            {
                return GetFailedAssetRequestList<T>(ex);
            }
        }

        /// <summary>
        ///     Request asynchronous load of bundles for the specified asset
        /// </summary>
        /// <param name="keys">List of names of assets</param>
        /// <returns>Request</returns>
        public BundlesListDownloadRequest DownloadBundlesForAssets(IEnumerable<string> keys)
        {
            try
            {
                var bundleInfos = new List<BundleInfo>();

                foreach (var key in keys)
                {
                    AssetInfo assetInfo;
                    // Unknown keys are logged and skipped, so the download still covers the keys
                    // that were found.
                    if (Storage.Manifest.AssetInfos.TryGetValue(key, out assetInfo))
                    {
                        var bundles = Storage.Manifest.GetBundleWithDependencies(assetInfo);
                        bundleInfos.AddRange(bundles);
                    }
                    else
                    {
                        Logger.LogWarning($"Can't find asset info for asset key \"{key}\"");
                    }
                }

                // Assets that share bundles would add the same bundle more than once; Distinct
                // downloads each bundle once.
                return Storage.Bundles.DownloadBundles(bundleInfos.Distinct());
            }
            catch (Exception ex)
            {
                return GetFailedBundleRequestList(ex);
            }
        }
        #endregion

        #region Sync Methods

        /// <summary>
        ///     Returns list of the bundles as AsyncRequestInfo, based on the asset names, also including their dependencies
        /// </summary>
        /// <param name="assets">Asset list</param>
        /// <returns>Bundle info set</returns>
        public HashSet<BundleInfo> GetBundleInfosForAssets(IEnumerable<string> assets)
        {
            var assetInfos = new HashSet<AssetInfo>();
            foreach (var assetName in assets)
            {
                // The indexer throws KeyNotFoundException for an unknown name; unlike the async
                // methods, this method does not catch it.
                var assetInfo = Storage.Manifest.AssetInfos[assetName];

                if (!assetInfos.Contains(assetInfo))
                {
                    assetInfos.Add(assetInfo);
                }
            }

            var bundleInfos = new HashSet<BundleInfo>();
            // The list is reused for each asset to avoid allocating a new one, and is cleared at
            // the start of every pass.
            var list = new List<string>(16);

            foreach (var info in assetInfos)
            {
                list.Clear();
                list.Add(info.Name);
                list.AddRange(info.Dependencies);

                // Only two levels are followed: the asset's direct dependencies and their
                // dependencies. Deeper dependencies are not added.
                for (var i = 0; i < info.Dependencies.Count; i++)
                {
                    var dep = info.Dependencies[i];
                    var assetInfo = Storage.Manifest.AssetInfos[dep];
                    list.AddRange(assetInfo.Dependencies);
                }

                // For example, asset A depending on B, and B on C, gives the names A, B, B's
                // dependencies and C; each maps to its bundle, and the set keeps each bundle once.
                for (var i = 0; i < list.Count; i++)
                {
                    var dep = list[i];
                    var bundle = Storage.Manifest.GetBundleByAssetName(dep);
                    if (!bundleInfos.Contains(bundle))
                    {
                        bundleInfos.Add(bundle);
                    }
                }
            }

            return bundleInfos;
        }
        #endregion

        #region Private Methods

        /// <summary>
        ///     Returns failed asset request for the given exception and asset name
        /// </summary>
        /// <typeparam name="T">Asset type</typeparam>
        /// <param name="exception">Exception</param>
        /// <param name="assetName">Asset name</param>
        /// <returns>Failed asset request</returns>
        private static AssetRequest<T> GetFailedAssetRequest<T>(Exception exception, string assetName)
        {
            // The request is failed at once, so handlers attached later see a finished, failed
            // request.
            var request = new AssetRequest<T>(assetName);
            request.Fail(exception);
            return request;
        }

        /// <summary>
        ///     Returns failed asset request list for the given exception
        /// </summary>
        /// <typeparam name="T">Asset type</typeparam>
        /// <param name="exception">Exception</param>
        /// <returns>Failed asset request list</returns>
        private static AsyncRequestList<AssetRequest<T>, T> GetFailedAssetRequestList<T>(Exception exception)
        {
            var requestList = new AsyncRequestList<AssetRequest<T>, T>(0);

            requestList.Fail(exception);

            return requestList;
        }

        /// <summary>
        ///     Returns failed bundle request list for the given exception
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>Failed bundle request list</returns>
        private static BundlesListDownloadRequest GetFailedBundleRequestList(Exception exception)
        {
            // An empty bundle list backs the failed request, so nothing is downloaded.
            var requestList = new BundlesListDownloadRequest(new List<BundleInfo>());

            requestList.Fail(exception);

            return requestList;
        }
        #endregion
    }
}
