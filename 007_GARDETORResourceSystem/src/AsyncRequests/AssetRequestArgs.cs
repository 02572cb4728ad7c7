/*
 * Groups what an asset load needs: the asset's info, the bundle that holds it, the bundles to load
 * for it, and whether sub-assets come too. Construction fails fast when any required part is
 * missing.
 */
using System;
using System.Collections.Generic;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class AssetRequestArgs
    {
        public AssetInfo AssetInfo { get; private set; }
        public BundleInfo MainBundle { get; private set; }
        public IEnumerable<BundleInfo> BundlesForLoad { get; private set; }

        public bool LoadWithSubAssets { get; private set; }

        /// <summary>
        /// Throws ArgumentNullException for a null assetInfo, mainBundle or bundlesForLoad. The
        /// bundlesForLoad sequence is stored as passed and is not enumerated here.
        /// </summary>
        public AssetRequestArgs(AssetInfo assetInfo,  BundleInfo mainBundle, IEnumerable<BundleInfo> bundlesForLoad, bool loadWithSubAssets = false)
        {
            if (assetInfo == null)
            {
                throw new ArgumentNullException("assetInfo");
            }
            if (mainBundle == null)
            {
                throw new ArgumentNullException("mainBundle");
            }
            if (bundlesForLoad == null)
            {
                throw new ArgumentNullException("bundlesForLoad");
            }

            MainBundle = mainBundle;
            AssetInfo = assetInfo;
            BundlesForLoad = bundlesForLoad;
            LoadWithSubAssets = loadWithSubAssets;
        }
    }
}
