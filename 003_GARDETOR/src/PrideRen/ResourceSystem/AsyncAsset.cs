using GARDETOR.AsyncRequests.Generic;
using UnityEngine;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// One asset loaded through the storage's asset cache, with its dependencies; the cache holds
    /// them for the referrer until it is unloaded or destroyed. Start runs the load.
    /// </summary>
    public class AsyncAsset<T> : RequestDecorator<T>
    {
        public string Asset { get; private set; }

        public AsyncAsset(string asset, GameObject referrer)
            : base(asset, RSHelper.Storage.AssetsCache.LoadAsset<T>(asset, referrer))
        {
            Asset = asset;
        }
    }
}
