/*
 * Resolves the asset's main bundle among the already loaded bundles, then loads one asset, or the
 * asset with its sub-assets, from it into memory and returns the result as an async request. The
 * lookup happens at once: a missing bundle gives a request that has already failed. The load runs
 * only inside the lambda handed to SetMainProcess, and a coroutine task on RoutineManager waits
 * for Unity's AssetBundleRequest to finish before the request is resolved or failed.
 */
using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.RoutineWork;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Exceptions.Assets;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Loaders
{
    public class AssetMemoryLoader
    {
        /// <summary>
        /// args.LoadWithSubAssets picks the load mode. The value the request resolves with is
        /// either the single loaded Object or the whole allAssets array, so T has to fit that
        /// shape.
        /// </summary>
        public IAsyncRequest<T> LoadAssetToMemory<T>(AssetRequestArgs args, IEnumerable<AssetBundle> bundles)
        {
            var mainBundle = args.MainBundle;
            string assetName = args.AssetInfo.Name;
            var loadSingleAsset = !args.LoadWithSubAssets;

            // The bundle is matched by name, ignoring case, so "UI" matches a bundle loaded as
            // "ui".
            var assetBundle = GetBundleByName(mainBundle.Name, bundles);
            if (assetBundle == null)
            {
                return AsyncRequest<T>.GetFailed(new AssetBundleNotFoundException(string.Format("Bundles loaded, but didn't find one for asset. Target bundle {0}", mainBundle.Name)));
            }

            var request = new AsyncRequest<T>();

            request.SetMainProcess(() =>
            {
                // The bundle name is read here because the failure message below is built after
                // the async load has finished.
                var bundleName = assetBundle.name;

                AssetBundleRequest loadRequest;

                try
                {
                    // A throw from Unity when starting the load fails the request instead of
                    // escaping the main process.
                    loadRequest = loadSingleAsset ? assetBundle.LoadAssetAsync(assetName) : assetBundle.LoadAssetWithSubAssetsAsync(assetName);
                }
                catch (Exception ex)
                {
                    request.Fail(ex);

                    return;
                }

                RoutineManager.CreateCoroutineTask(loadRequest, () =>
                {
                    // A null result counts as a failure: asset when loading one asset, allAssets
                    // when loading sub-assets.
                    if ((loadSingleAsset ? loadRequest.asset == null : loadRequest.allAssets == null))
                    {
                        var exception = new AssetLoadingException(assetName, string.Format("'{0}' can't be loaded from bundle '{1}'.", assetName, bundleName));
                        request.Fail(exception);

                        return;
                    }

                    request.Resolve(loadSingleAsset ? (object)loadRequest.asset : loadRequest.allAssets);
                }).Start();
            });

            return request;
        }

        /// <summary>
        /// Returns the first bundle whose name matches, ignoring case. Returns null when no bundle
        /// matches or the sequence is empty.
        /// </summary>
        private static AssetBundle GetBundleByName(string bundleName, IEnumerable<AssetBundle> bundles)
        {
            AssetBundle result = null;

            foreach (var assetBundle in bundles)
            {
                if (string.Equals(assetBundle.name, bundleName, StringComparison.InvariantCultureIgnoreCase))
                {
                    result = assetBundle;
                    break;
                }
            }

            return result;
        }
    }
}
