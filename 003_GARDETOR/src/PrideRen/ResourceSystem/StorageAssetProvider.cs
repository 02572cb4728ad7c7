/*
 * Both interfaces' requests take one path: the private Load starts RSHelper.LoadAsset for the
 * request's key under this provider's referrer. When that request finishes, Load turns it into
 * ObjectLoadedEventArgs, carrying the typed asset if resolved and the request's error otherwise.
 */
using System;
using PrideRen.ResourceSystem.InitializeSystem;
using ResourceSystem.InstantiateSystem;
using UnityEngine;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// Serves the initialize and instantiate queues from the storage's asset cache; what it loads is
    /// held for its referrer.
    /// </summary>
    public class StorageAssetProvider : IAssetProvider, IPrefabProvider
    {
        private readonly GameObject _referrer;

        public StorageAssetProvider(GameObject referrer)
        {
            _referrer = referrer;
        }

        public void GetAsset<T>(AssetRequest request, Action<ObjectLoadedEventArgs<T>> callback) where T : class
        {
            Load(request.Key, callback);
        }

        /// <summary>
        /// A prefab is loaded as a GameObject asset, by the same path as any other asset.
        /// </summary>
        public void GetPrefab(GameObjectRequest request, Action<ObjectLoadedEventArgs<GameObject>> callback)
        {
            Load(request.Key, callback);
        }

        private void Load<T>(string key, Action<ObjectLoadedEventArgs<T>> callback) where T : class
        {
            // The callback runs once per load, whether it succeeds or fails, because LoadAsset
            // reacts to the Finished state.
            RSHelper.LoadAsset<T>(_referrer, key, request => callback(request.Resolved
                ? new ObjectLoadedEventArgs<T>(request.TypedData)
                : new ObjectLoadedEventArgs<T>(request.Error)));
        }
    }
}
