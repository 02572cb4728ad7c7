/*
 * Takes a point-in-time debug snapshot of a ResourceStorage. It gathers the bundles in memory, who
 * references each cached asset, and the active and pending bundle and asset requests, then hands
 * them to a ResourceSystemDebugSlice. Create can be called repeatedly; each call reads the storage
 * state at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.ResourceSystem.Utils.Debug;

namespace GARDETOR.ResourceSystem.Monitor
{
    public sealed class DebugSliceBuilder
    {
        private readonly ResourceStorage _resourceStorage;

        /// <summary>
        /// A null storage is rejected here, so the Get* helpers never check it.
        /// </summary>
        public DebugSliceBuilder(ResourceStorage resourceStorage)
        {
            if (resourceStorage == null) throw new ArgumentNullException("resourceStorage");

            _resourceStorage = resourceStorage;
        }

        public ResourceSystemDebugSlice Create()
        {
            var bundlesInMemory = GetBundlesInMemory();
            var assetReferrers = GetAssetReferrers();
            var activeBundleRequests = GetActiveBundleRequests();
            var pendingBundleRequests = GetPendingBundleRequests();
            var activeAssetsRequests = GetActiveAssetsRequests();
            var pendingAssetsRequests = GetPendingAssetsRequests();
            // The argument order matches the constructor's parameters, with pending lists placed
            // before active ones.
            return new ResourceSystemDebugSlice(bundlesInMemory,
                                                assetReferrers,
                                                pendingBundleRequests,
                                                activeBundleRequests,
                                                pendingAssetsRequests,
                                                activeAssetsRequests);
        }

        private List<BundleInfo> GetBundlesInMemory()
        {
            List<BundleInfo> bundlesInMemory = new List<BundleInfo>();

            // Bundle names without a manifest entry are left out quietly rather than failing the
            // snapshot.
            foreach (var bundleName in _resourceStorage.BundlesLoader.BundlesInMemory)
            {
                BundleInfo bundleInfo;
                if (_resourceStorage.Manifest.BundleInfos.TryGetValue(bundleName, out bundleInfo))
                {
                    bundlesInMemory.Add(bundleInfo);
                }
            }

            return bundlesInMemory;
        }

        /// <summary>
        /// Keyed by asset path. An asset with no referrers still gets an entry, with an empty list.
        /// </summary>
        private Dictionary<string, List<AssetReferrerInfo>> GetAssetReferrers()
        {
            var assetReferrers = new Dictionary<string, List<AssetReferrerInfo>>();

            var assets = _resourceStorage.AssetMemoryCache.GetAssetPaths();
            foreach (var assetPath in assets)
            {
                assetReferrers[assetPath] = new List<AssetReferrerInfo>();
                var referenceInfo = _resourceStorage.AssetMemoryCache.GetReferenceInfos(assetPath);
                foreach (var info in referenceInfo)
                {
                    AssetReferrerInfo assetReferrerInfo = new AssetReferrerInfo(info);
                    assetReferrers[assetPath].Add(assetReferrerInfo);
                }
            }

            return assetReferrers;
        }

        private List<string> GetActiveBundleRequests()
        {
            // Each bundle request is stored as its ToString text. The slice later splits that text
            // on ';' into separate lines.
            return _resourceStorage.BundlesLoader.LoadingBundles.Select(r => r.ToString()).ToList();
        }

        private List<string> GetPendingBundleRequests()
        {
            return _resourceStorage.BundlesLoader.PendingBundles.Select(r => r.ToString()).ToList();
        }

        /// <summary>
        /// The loader's list is passed on as is, with no per-item conversion.
        /// </summary>
        private List<string> GetActiveAssetsRequests()
        {
            return _resourceStorage.AssetsLoader.LoadingAssets;
        }

        private List<string> GetPendingAssetsRequests()
        {
            return _resourceStorage.AssetsLoader.PendingAssets;
        }
    }
}
