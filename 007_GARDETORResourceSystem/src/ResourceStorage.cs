/*
 * Entry point of the resource system. Init wires the file cache, the loaders, the asset memory
 * cache and the controllers, and must run before any other member, since those read the properties
 * it sets. LoadManifest registers a manifest creator with the external controller's DataCreator,
 * downloads the manifest and stores it once the download succeeds. Members that read Manifest need
 * that to have happened. Shutdown unloads assets, detaches the callback-exception handler and
 * shuts down all producer-consumer queues.
 */
using GARDETOR.Common.Utils;
using GARDETOR.ResourceSystem.AssetsCache;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Controllers;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Infrastructure;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.ResourceSystem.Loaders;
using GARDETOR.ResourceSystem.Loaders.Bundles;
using System;
using GARDETOR.AsyncRequests.ProducerConsumer;
using System.Linq;
using GARDETOR.Common.Utils.Logger;
using GARDETOR.AsyncRequests;
using System.Collections.Generic;
using UnityEngine;

namespace GARDETOR.ResourceSystem
{
    public class ResourceStorage
	{
        /// <summary>
        /// Null until a manifest is assigned. The Manifest getter throws ManifestNotLoadedException
        /// instead of returning null, so check IsManifestLoaded first.
        /// </summary>
        private AssetBundleManifest _manifest;
        public AssetBundleManifest Manifest
        {
            get
            {
                if (_manifest == null)
                {
                    throw new ManifestNotLoadedException();
                }

                return _manifest;
            }
            // Restore runs on every assigned manifest, so assigning null throws at that call.
            set
            {
                _manifest = value;
                _manifest.Restore();
            }
        }

        public bool IsManifestLoaded
        {
            get { return _manifest != null; }
        }

        public BundlesController Bundles { get; private set; }
        public AssetsController Assets { get; private set; }
        public ExternalResourceController External { get; private set; }
        public ScenesController Scenes { get; private set; }
        public AssetCacheController AssetsCache { get; private set; }

        public IFileCache FileCache { get; private set; }
        public IFileProvider FileProvider { get; private set; }

        public string BundlesSourcePath { get; private set; }

        internal BundlesLoader BundlesLoader { get; private set; }
        internal IAssetMemoryCache AssetMemoryCache { get; private set; }
        internal AssetsLoader AssetsLoader { get; private set; }
        internal ScenesLoader ScenesLoader { get; private set; }


        /// <summary>
        /// The three required arguments are checked first. Objects are built in dependency order:
        /// the storage space controller wraps the file cache, the download controller uses both,
        /// BundlesLoader combines download and memory loading, and AssetsLoader builds on
        /// BundlesLoader. The controllers receive this storage last, once every loader and cache
        /// they read is set. maxBundleRequests goes to all three bundle components.
        /// </summary>
        public void Init(IFileProvider fileProvider,
                         IFileCache fileCache,
                         ExternalResourceController externalResourceController,
                         string bundlesSourcePath,
                         int maxAssetRequests = 10,
                         int maxBundleRequests = 10, 
                         int maxSceneRequests = 10,
                         IAssetMemoryCache assetMemoryCache = null,
                         Common.Utils.Logger.ILogger logger = null)
        {
            if (fileProvider == null) throw new ArgumentNullException("fileProvider");
            if (fileCache == null) throw new ArgumentNullException("fileCache");
            if (externalResourceController == null) throw new ArgumentNullException("externalResourceController");

            // Runs first so logging is ready; a logger set by an earlier Init is kept and the
            // argument is then ignored.
            InitLogger(logger);

            SingletonBehaviour<Dispatcher>.Initialize();
            // Exceptions thrown inside request callbacks are routed to Logger.LogException.
            AsyncRequest.RequestCallbackException += HandleRequestCallbackException;

            External = externalResourceController;
            BundlesSourcePath = bundlesSourcePath;
            FileCache = fileCache;
            FileProvider = fileProvider;

            StorageSpaceController storageSpaceController = new StorageSpaceController(FileCache);

            DownloadBundleController downloadBundleController = new DownloadBundleController(fileProvider, fileCache, storageSpaceController, bundlesSourcePath, maxBundleRequests);
            BundleMemoryLoader bundleMemoryLoader = new BundleMemoryLoader(maxBundleRequests);
            BundlesLoader = new BundlesLoader(downloadBundleController, bundleMemoryLoader, maxBundleRequests);
            AssetsLoader = new AssetsLoader(BundlesLoader, maxAssetRequests);
            ScenesLoader = new ScenesLoader(maxSceneRequests);

            // A caller-supplied cache is used when given, otherwise a new AssetMemoryCache.
            AssetMemoryCache = assetMemoryCache ?? new AssetMemoryCache();

            Bundles = new BundlesController(this);
            Assets = new AssetsController(this);
            Scenes = new ScenesController(this);
            AssetsCache = new AssetCacheController(this);

            PreventStrippingFromAssembly();
        }

        /// <summary>
        /// Returns at once if a logger is already set; a null argument falls back to
        /// UnityConsoleLogger.
        /// </summary>
        private static void InitLogger(Common.Utils.Logger.ILogger logger)
        {
            if (Logger.IsInitialized)
            {
                return;
            }

            if (logger == null)
            {
                logger = new UnityConsoleLogger();
            }

            Logger.Init(logger);
        }

        /// <summary>
        /// The creator is bound on every call. Because DataCreator.Bind throws when
        /// AssetBundleManifest is already bound, a second call on the same DataCreator returns a
        /// request that has already failed with that exception, and nothing is downloaded.
        /// </summary>
        public ExternalResourceRequest<AssetBundleManifest> LoadManifest(string manifestUrl, IManifestSerializer manifestSerializer)
		{
            AssetBundleManifestCreator assetBundleManifestCreator = new AssetBundleManifestCreator(manifestSerializer);
            DataCreator dataCreator = External.DataCreator;
            try
            {
                dataCreator.Bind<AssetBundleManifest>(assetBundleManifestCreator);
            }
            catch(Exception e)
            {
                // The failed request carries the bind exception so callers see the error through
                // the usual request handlers.
                ExternalResourceRequest<AssetBundleManifest> failedRequest = new ExternalResourceRequest<AssetBundleManifest>(manifestUrl, null, 1);
                failedRequest.Fail(e);
                return failedRequest;
            }
            

            ExternalResourceRequest<AssetBundleManifest> request = External.DownloadData<AssetBundleManifest>(manifestUrl);
            // Runs only when the download succeeds; assigning Manifest also calls Restore on it.
            request.AddStateChangedHandler((IAsyncRequest r) =>
            {
                Manifest = request.TypedData;
            }, AsyncRequestFinishResult.Success);

            return request;
        }

        private void HandleRequestCallbackException(IAsyncRequest asyncRequest, Exception exception)
        {
            GARDETOR.ResourceSystem.Logger.LogException(exception);
        }

        /// <summary>
        /// Для предотвращения вырезания из assemly важных классов
        /// </summary>
        private static void PreventStrippingFromAssembly()
        {
            // The manifest is dropped when the method returns; the empty-string keys exist only so
            // that each dictionary and info type is referenced from code.
            AssetBundleManifest assetBundleManifest = new AssetBundleManifest();
            assetBundleManifest.AssetInfos.Add(string.Empty, new AssetInfo());
            assetBundleManifest.BundleInfos.Add(string.Empty, new BundleInfo());
            assetBundleManifest.SceneInfos.Add(string.Empty, new SceneInfo());
        }

        /// <summary>
        /// The memory cache is cleared and Resources.UnloadUnusedAssets runs only when
        /// AssetsLoader.UnloadAll returns true; otherwise reference tracking is left as it was.
        /// </summary>
        public void UnloadAll()
        {
            if (AssetsLoader.UnloadAll())
            {
                AssetMemoryCache.Clear();
                Resources.UnloadUnusedAssets();
            }
        }

        public bool IsInFileCache(string externalUrl)
        {
            return FileCache.Contains(externalUrl);
        }

        /// <summary>
        /// Returns false when no manifest is loaded or the asset is not listed in AssetInfos,
        /// checked before the bundle lookup. Otherwise the bundle counts as cached only if the file
        /// cache holds its name together with its Ux value.
        /// </summary>
        public bool IsBundleForAssetInCache(string assetName)
		{
			if(!IsManifestLoaded || !Manifest.AssetInfos.ContainsKey(assetName))
			{
				return false;
			}

			BundleInfo bundleInfo = Manifest.GetBundleByAssetName(assetName);
			return bundleInfo != null && FileCache.Contains(bundleInfo.Name, bundleInfo.Ux);
		}

		/// <summary>
		/// Assets are unloaded before the handler is detached, so exceptions from callbacks raised
		/// while unloading are still logged.
		/// </summary>
		public void Shutdown()
		{
		    UnloadAll();
		    AsyncRequest.RequestCallbackException -= HandleRequestCallbackException;
		    ProducerConsumerAggregator.Instance.ShutdownAll();
		}

        /// <summary>
        /// Deletes every file-cache key that is not a bundle in the current manifest, and needs a
        /// loaded manifest or the Manifest getter throws. Keys are gathered first so the cache is
        /// not changed while GetKeys is being enumerated. Example: cached keys a, b, c against a
        /// manifest listing only a remove b and c, and the log shows 2 if both removals return
        /// true.
        /// </summary>
        public void InvalidateCacheByManifest()
        {
            List<string> keysToRemove = new List<string>();
            foreach (string bundleUri in FileCache.GetKeys())
            {
                BundleInfo bundleInfo;
                if (!Manifest.BundleInfos.TryGetValue(bundleUri, out bundleInfo))
                {
                    keysToRemove.Add(bundleUri);
                }
            }

            int removedFilesCount = 0;
            for (int i = keysToRemove.Count - 1; i >= 0; i--)
            {
                if (FileCache.Remove(keysToRemove[i]))
                {
                    removedFilesCount++;
                }
            }

            Logger.Log("InvalidateCacheByManifest. Removed files count: " + removedFilesCount);
        }
    }
}
