using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Controllers;
using GARDETOR.ResourceSystem.DefaultImplementations;
using UnityEngine;
using UnityHelpers;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// The game's way into the resource system: the storage the start sets up, and asset loads held
    /// for the GameObject that uses them.
    /// </summary>
    public static class RSHelper
    {
        public static GARDETOR.ResourceSystem.ResourceStorage Storage { get; private set; }

        /// <summary>
        /// Files are cached under cacheFolder; bundles are downloaded from bundlesSourcePath/name?ux=N.
        /// </summary>
        public static void Init(string cacheFolder, string bundlesSourcePath)
        {
            var connectionData = new ConnectionData();
            var trafficController = new TrafficController();
            var fileCache = new FileCache(cacheFolder);
            fileCache.Init();
            var fileProvider = new RemoteFileProvider(connectionData, trafficController);
            var dataProvider = new RemoteDataProvider(connectionData, trafficController);
            var external = new ExternalResourceController(fileProvider, dataProvider, fileCache, new LocalFileLoader());

            Storage = new GARDETOR.ResourceSystem.ResourceStorage();
            Storage.Init(fileProvider, fileCache, external, bundlesSourcePath);
        }

        /// <summary>
        /// Downloads the manifest (CustomManifestSerializer's format); the storage takes it when it arrives.
        /// </summary>
        public static GARDETOR.ResourceSystem.AsyncRequests.ExternalResourceRequest<GARDETOR.ResourceSystem.Models.AssetBundleManifest> LoadManifest(string manifestUrl)
        {
            var request = Storage.LoadManifest(manifestUrl, new CustomManifestSerializer());
            request.AddStateChangedHandler(r => Logs.Add("Manifest not loaded from " + manifestUrl, r.Error, LoggerLevel.ERROR), AsyncRequestFinishResult.Failed);
            request.Start();
            return request;
        }

        public static void Shutdown()
        {
            if (Storage != null)
            {
                Storage.Shutdown();
                Storage = null;
            }
        }

        /// <summary>
        /// The assets in the order of the names; the list is started by the caller.
        /// </summary>
        public static AsyncRequestList<AsyncAsset<T>, T> GetAssetList<T>(GameObject referrer, List<string> assetNames)
        {
            var list = new AsyncRequestList<AsyncAsset<T>, T>(assetNames.Count);
            foreach (var assetName in assetNames)
            {
                list.AddRequest(new AsyncAsset<T>(assetName, referrer));
            }
            return list;
        }

        /// <summary>
        /// Calls back with the texture and its size, or with nulls if it could not be loaded.
        /// </summary>
        public static void LoadTexture(GameObject referrer, string assetName, Action<Texture2D, StrictVector2?> onLoaded)
        {
            LoadAsset<Texture2D>(referrer, assetName, request =>
            {
                var texture = request.Resolved ? request.TypedData : null;
                onLoaded(texture, texture != null ? new StrictVector2(texture.width, texture.height) : (StrictVector2?)null);
            });
        }

        internal static void LoadAsset<T>(GameObject referrer, string assetName, Action<AsyncAsset<T>> onFinished)
        {
            var request = new AsyncAsset<T>(assetName, referrer);
            request.AddStateChangedHandler(r => onFinished(request), AsyncRequestState.Finished);
            request.Start();
        }
    }
}
