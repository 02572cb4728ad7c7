/*
 * Keeps assets in memory and in Unity Resources instead of on disk. Put stores raw bytes in a
 * dictionary under the path exactly as given. Get parses those bytes synchronously and returns a
 * handle that already holds the asset; otherwise it loads the path with Resources.Load. A precache
 * index, read from the amf/precache.amf resource at construction, is used only by IsCached and
 * Drop.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Object = UnityEngine.Object;

using PrideRen.Assets;
using PrideRen.Infrastructure;

using PrideRen.FancyAmf;

namespace PrideRen.Managers
{
    public class WebPlayerAssetsStorage : IAssetStorage
    {
        /// <summary>
        /// The resource manager assets cache.
        /// Lookup for the local resource files (textures, cached resources)
        /// </summary>
        Dictionary<string, CacheEntry> precache_;

        /// <summary>
        /// The memory cache.
        /// Memory cached urls.
        /// </summary>
        Dictionary<string, byte[]> memoryCache_;

        /// <summary>
        /// The asset parser.
        /// Responsible for parsing raw data into unity typed assets.
        /// </summary>
        IAssetParser parser_;

        #region C/Dtor

        public WebPlayerAssetsStorage(IAssetParser assetParser) {
            parser_ = assetParser;

            precache_ = new Dictionary<string, CacheEntry> ();
            memoryCache_ = new Dictionary<string, byte[]> ();

            // A missing resource or a null asset leaves the precache index empty and does not fail
            // construction.
            var precacheInfo = LoadFromResources_<AmfAsset> ("amf/precache.amf");

            if (precacheInfo == null) {
                return;
            }

            var amfAsset = precacheInfo.Asset;

            if (amfAsset == null) {
                return;
            }

            var cacheInfo = amfAsset.Get<CacheInfo> ();

            foreach (var entry in cacheInfo.CacheEntries) {
                // Assigning through the indexer lets a later duplicate key overwrite an earlier
                // one instead of throwing.
                precache_ [entry.Key] = entry.Value;
            }
        }

        #endregion

        #region IAssetStorage impl

        public string Put(string path, byte[] data) {
            memoryCache_ [path] = data;
            return path;
        }

        public IAssetHandle<T> Get<T> (string path) where T : Object {

            if (memoryCache_.ContainsKey (path)) {
                // Parsing happens on every Get; the cache holds bytes, not parsed objects.
                var asset = parser_.Parse<T> (memoryCache_ [path], path);
                if (asset != null) {
                    return new AssetHandle<T> (asset);
                } else {
                    // Bytes that parse to null are evicted, so the next Get goes straight to
                    // Resources.
                    memoryCache_.Remove (path);
                }
            }

            return LoadFromResources_<T> (path);
        }

        IAssetHandle<T> LoadFromResources_<T> (string path) where  T : Object {
            var raw = Resources.Load<T> (path);

            if (raw == null) {
                Debug.LogWarning (string.Format ("Unable to load {1} from {0}", path, typeof (T).Name));
                // Returns null after a warning, and Get passes that null on to its caller.
                return null;
            }

            return new AssetHandle<T> (raw);
        }

        public bool IsCached (string path) {
            return memoryCache_.ContainsKey (path) ||
                   precache_.ContainsKey (path);
        }

        public void Drop(string path) {
            if (IsCached (path)) {
                precache_.Remove (path);
            }
        }

        #endregion
    }
}
