/*
 * Contract for an in-memory asset store keyed by string, where adding, reading and unloading each
 * carry a ReferenceInfo naming the holder; the unload methods return lists of keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PrideRen.ResourceSystem {
    public interface IAssetMemoryCache {
        int MaxActiveAssetLoadings { get; set; }

        void Add( ReferenceInfo referenceInfo, string key, object data, ResourcesPriority priority = ResourcesPriority.Normal );

        object Get( string key, ReferenceInfo referenceInfo );

        bool Contains( string key );

        bool InUse( string key );

        /// <summary>
        /// Pulls assets out of bundles that are already loaded, reporting progress and delivering
        /// an AssetInfo-to-object map through callbacks.
        /// </summary>
        void GetAssetsFromBundles( Dictionary<AssetInfo, AssetBundle> assetFromBundleMap, System.Action<Dictionary<AssetInfo, UnityEngine.Object>> onDone,
            System.Action<float> onProgress, ReferenceInfo referenceInfo, ResourcesPriority priority );

        List<string> Unload( ReferenceInfo referenceInfo, List<string> keys );

        List<string> UnloadUnusedResources( ResourcesPriority priority );

        void UnloadAll();
    }
}
