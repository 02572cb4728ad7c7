/*
 * Loads and unloads asset-bundle resources, external data, local resources and scenes, using a
 * manifest that maps each asset to its bundle and its dependencies. Public Load and Preload
 * methods build request objects, attach internal completion and progress callbacks, and add them
 * to a ResourcesLoadingQueue. LoadFromQueue runs on a dedicated worker thread, starts queued
 * requests and passes each one to a loader for its type, which works through BundleLoader, the
 * asset memory cache or LocalResourceLoader. Each completion frees its queue slot and pumps the
 * queue again, and most user callbacks go through CoroutineManager dispatch. Unloading drops
 * per-referrer references in the memory cache and then unloads bundles none of whose assets are
 * still in use. Init must run before any other member, and Manifest must be set before asset or
 * scene work.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PrideRen.ResourceSystem.Utils;
using ResourceSystem;
using ResourceSystem.Extensions;
using ResourceSystem.Requests;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrideRen.ResourceSystem
{

    /// <summary>
    /// Every collaborator field stays null until Init runs, so every loading and unloading member
    /// depends on Init being called first.
    /// </summary>
    public class ResourceStorage {
        private BundleLoader _bundleLoader;
        private IAssetMemoryCache _assetMemoryCache;
        private LocalResourceLoader _localResourceLoader;
        private ResourcesLoadingQueue _resourcesLoadingQueue;
        private SceneManager _sceneManager;
        /// <summary>
        /// Serves as both the queue pump thread and the monitor object that guards
        /// _queuePumpRequested. LoadFromQueue compares the current thread against it to decide
        /// whether to drain the queue or only signal.
        /// </summary>
        private Thread _workingThread;
        /// <summary>
        /// Set under the lock on _workingThread by any thread that wants the queue drained, and
        /// cleared by the worker before it drains. Several requests made while the worker is busy
        /// collapse into a single extra pass.
        /// </summary>
        private bool _queuePumpRequested;
        
        /// <summary>
        /// Maps the requested result type T to the creator that turns downloaded bytes into an
        /// object. External loads check this map before queuing and use it in LoadExternal.
        /// </summary>
        private readonly Dictionary<Type, IResourceDataCreator> _resourceDataCreators = new Dictionary<Type, IResourceDataCreator>();

        /// <summary>
        /// Asset, bundle and scene lookups all read this manifest. Members that validate their
        /// input report a null manifest as an error instead of dereferencing it.
        /// </summary>
        private AssetBundleManifest _manifest = null;

        /// <summary>
        /// The setter stores the new manifest and then calls Restored on it, so every assigned
        /// manifest gets that call before any loader reads it.
        /// </summary>
        public AssetBundleManifest Manifest {
            get { return _manifest; }
            set {
                _manifest = value;
                _manifest.Restored();
            }
        }

        /// <summary>
        /// Forwards to the loading queue, which decides how many requests TryStartNextRequest lets
        /// run at the same time. Reading or writing this before Init reaches a null queue.
        /// </summary>
        public int MaxActiveResourceRequestsCount {
            get { return _resourcesLoadingQueue.MaxActiveRequestsCount; }
            set { _resourcesLoadingQueue.MaxActiveRequestsCount = value; }
        }

        /// <summary>
        /// Forwards to the memory cache's limit on concurrent asset extractions. If a custom cache
        /// was passed to Init, this changes that cache.
        /// </summary>
        public int MaxActiveAssetsLoadings {
            get { return _assetMemoryCache.MaxActiveAssetLoadings; }
            set { _assetMemoryCache.MaxActiveAssetLoadings = value; }
        }

        /// <summary>
        /// Creates the bundle loader, memory cache, loading queue, local loader and scene manager,
        /// then starts the worker thread. Calling it again replaces all of these and starts another
        /// worker, and the old worker is not stopped here.
        /// </summary>
        public void Init(IRemoteFileLoader fileProvider, IFileCache fileCache, int maxActiveRequests = 1, int maxActiveAssetsLoadings = 1, IAssetMemoryCache assetMemmoryCache = null)
        {
            if (fileProvider == null)
                throw new ArgumentNullException("fileProvider");
            if (fileCache == null)
                throw new ArgumentNullException("fileCache");

            _bundleLoader = new BundleLoader(fileProvider, fileCache);
            // A caller-supplied cache takes precedence. In that case maxActiveAssetsLoadings is
            // ignored, because it only configures the default AssetMemoryCache.
            _assetMemoryCache = assetMemmoryCache ?? new AssetMemoryCache(maxActiveAssetsLoadings);
            _resourcesLoadingQueue = new ResourcesLoadingQueue(maxActiveRequests);
            _localResourceLoader = new LocalResourceLoader();
            _sceneManager = new SceneManager();
            // The worker loops forever. It sleeps until a pump is requested, clears the flag, and
            // drains the queue outside the lock so other threads can request another pass while it
            // works.
            _workingThread = new Thread(() => {
                while (true) {
                    lock (_workingThread) {
                        // The loop re-checks the flag after every wake-up. A pulse sent before the
                        // worker started waiting is not lost, because the flag stays true.
                        while (!_queuePumpRequested)
                            Monitor.Wait(_workingThread);
                        _queuePumpRequested = false;
                    }
                    // LoadFromQueue runs here on the worker thread, so the thread check inside it
                    // falls through to the real draining loop.
                    LoadFromQueue();
                }
            });
            _workingThread.Start();
           // Runs after the worker starts, once per Init call.
           CoroutineManager.Instance.MakePersistent();                
        }

        /// <summary>
        /// Registers one creator per result type, and a second Bind for the same T throws.
        /// LoadExternalResource fails with an error callback for any T that was never bound here.
        /// </summary>
        public void Bind<T>(IResourceDataCreator resourceDataCreator)
        {
            var typeOfT = typeof(T);
            if (_resourceDataCreators.ContainsKey(typeOfT))
                throw new Exception(string.Format("Bind for {0} allready contains in ResourcesStorage", typeOfT));
            _resourceDataCreators.Add(typeOfT, resourceDataCreator);
        }

        /// <summary>
        /// Releases every cached asset and bundle and then aborts the worker thread. After this,
        /// calls to LoadFromQueue from other threads only set the flag and pulse a thread that no
        /// longer waits.
        /// </summary>
        public void Uninit()
        {
            UnloadAll();
            _workingThread.Abort();
        }

        /// <summary>
        /// Uses the asset key as the reference key, which matches the ReferenceInfo that
        /// LoadResource creates for a single asset.
        /// </summary>
        public void Unload(GameObject referrer, string key)
        {
            UnloadWithDependencies(key, new ReferenceInfo(key, referrer));
        }

        public void Unload(string key, ReferenceInfo referenceInfo)
        {
            UnloadWithDependencies(key, referenceInfo);
        }

        /// <summary>
        /// Lets the reference key differ from the unloaded asset. For example, a dependency can be
        /// unloaded under the scene name it was loaded for.
        /// </summary>
        public void Unload(string key, GameObject referrer, string referenceKey)
        {
            UnloadWithDependencies(key, new ReferenceInfo(referenceKey, referrer));
        }

        /// <summary>
        /// Releases one asset and its dependencies from the current scene's reference, but only if
        /// the asset is among that scene's manifest dependencies. In every other case it returns
        /// without doing anything.
        /// </summary>
        public void UnloadCurrentSceneDependency(string key)
        {
            key = key.ToLower();

            if (_sceneManager.CurrentSceneName == null)
                return;

            // The scene lookup happens before the referrer and asset checks, so the current scene
            // name must exist in the manifest (lower-cased) even when the method then returns
            // early.
            var sceneInfo = Manifest.SceneInfos[_sceneManager.CurrentSceneName.ToLower()];
            if (_sceneManager.CurrentSceneReferrer == null || !Manifest.AssetInfos.ContainsKey(key))
                return;

            var sceneDependencies = Manifest.GetSceneDependencies(sceneInfo)
                                            .Select(info => info.Name)
                                            .ToList();

            // An asset that the current scene does not depend on was never referenced under the
            // scene's ReferenceInfo, so releasing it here would not match any reference.
            if(!sceneDependencies.Contains(key))
                return;

            var dependedAssetInfo = Manifest.AssetInfos[key];
            var unloadedDependencies = Manifest.GetAssetWithDependencies(dependedAssetInfo)
                                               .Select(item => item.Name)
                                               .ToList();

            // Rebuilt from the scene manager so that it matches the ReferenceInfo (scene name,
            // referrer) that LoadScene used when it loaded the scene's dependencies.
            var currentSceneReference = new ReferenceInfo(_sceneManager.CurrentSceneName, _sceneManager.CurrentSceneReferrer);
            Unload(unloadedDependencies, currentSceneReference);
        }



        /// <summary>
        /// The cache decides which unreferenced assets to drop for the given priority and returns
        /// their names. Bundles whose assets are then all out of use are unloaded.
        /// </summary>
        public void UnloadUnusedResources(ResourcesPriority priority = ResourcesPriority.Critical)
        {
            var unloadedAssets = _assetMemoryCache.UnloadUnusedResources(priority);
            UnloadUnusedBundles(unloadedAssets);
        }

        /// <summary>
        /// Clears the memory cache before the bundles, so no cached asset outlives the bundle it
        /// came from within this call.
        /// </summary>
        public void UnloadAll()
        {
            _assetMemoryCache.UnloadAll();
            _bundleLoader.UnloadAll();
        }

        /// <summary>
        /// Releases the current scene's dependencies and bundle and then forgets the current scene.
        /// With no current scene the method returns without doing anything.
        /// </summary>
        public void UnloadCurrentScene()
        {
            if (_sceneManager.CurrentSceneName == null)
                return;
            UnloadScene(_sceneManager.CurrentSceneName, _sceneManager.CurrentSceneReferrer);
            // Runs only after UnloadScene succeeds. If UnloadScene throws, the scene manager still
            // reports the scene as current.
            _sceneManager.ClearCurrentScene();
        }

        /// <summary>
        /// Throws instead of using callbacks. It validates the key, the referrer and the manifest,
        /// then requires the lower-cased scene key to exist in SceneInfos.
        /// </summary>
        public void UnloadScene(string sceneKey, GameObject referrer)
        {
            var requestError = CheckLoadResourceRequestParams(sceneKey, referrer);
            if (requestError != null)
            {
                throw requestError;
            }

            sceneKey = sceneKey.ToLower();

            if (!Manifest.SceneInfos.ContainsKey(sceneKey))
                throw new ArgumentException(string.Format("Requested scene name {0} does not exist in manifest", sceneKey));

            var sceneInfo  = Manifest.SceneInfos[sceneKey];

            var name = sceneInfo.Name;

            var unloadDependencies = Manifest.GetSceneDependencies(sceneInfo)
                                             .Select(info => info.Name)
                                             .ToList();
            var referenceInfo = new ReferenceInfo(name, referrer);
            // Dependencies are released under (scene name, referrer), the same ReferenceInfo that
            // LoadScene used to load them, so only that scene's references are dropped.
            Unload(unloadDependencies, referenceInfo);

            // The scene's own bundle is unloaded unconditionally, whether or not the dependency
            // release above freed anything.
            _bundleLoader.Unload(Manifest.GetBundleByAssetName(sceneKey).Name, true);
        }

        public bool IsInMemory(string assetName)
        {
            return _assetMemoryCache.Contains(assetName);
        }

        /// <summary>
        /// Answers whether the data is in the file cache, not in memory. Before Init, or without a
        /// file cache, it returns false.
        /// </summary>
        public bool IsInCache(string assetNameOrExternalUrl)
        {
            if((_bundleLoader == null) || (_bundleLoader.FileCache == null))
                return false;

            // A manifest asset name is resolved to its containing bundle, and the bundle is looked
            // up in the file cache. Any other string is looked up directly, as an external URL
            // key.
            if (Manifest != null && Manifest.AssetInfos.ContainsKey(assetNameOrExternalUrl))
            {
                var containingBundle = Manifest.GetBundleByAssetName(assetNameOrExternalUrl);
                return containingBundle != null && _bundleLoader.FileCache.Contains(containingBundle);
            }
            return _bundleLoader.FileCache.Contains(assetNameOrExternalUrl);
        }
        
        /// <summary>
        /// The request object is always created and returned, even when validation fails. In that
        /// case it is already marked done, and OnLoad has been invoked synchronously with the
        /// error.
        /// </summary>
        public ExternalResourceRequest<T> LoadExternalResource<T>(string uri, Action<ResourceLoadedEventArgs<T>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal) where T : class
        {
            
            var resourceRequest                       = new ExternalResourceRequest(uri, typeof(T), priority);
            var typedResourceRequset                  = new ExternalResourceRequest<T>(resourceRequest)
            {
                OnLoad = actionOnLoad,
                OnStep = actionOnStep
            };

            // The checks run one after another and do not stop early. If the uri is empty and T is
            // also unbound, the missing-binding error replaces the empty-uri error.
            Exception error = null;
            if (string.IsNullOrEmpty(uri))
                error = new ArgumentException("Requasted uri is empty");

            var typeOfT = typeof(T);
            if (!_resourceDataCreators.ContainsKey(typeOfT))
                error = new Exception(string.Format("Creator Bind for {0} don't exist in ResourcesStorage", typeOfT));

            if (error != null)
            {
                typedResourceRequset.IsDone = true;
                if(typedResourceRequset.OnLoad != null)
                    typedResourceRequset.OnLoad(new ResourceLoadedEventArgs<T>(uri, error, null));
                return typedResourceRequset;
            }
            
            // Valid requests get the shared completion and progress wrappers and are queued.
            // LoadFromQueue then either drains the queue right away or signals the worker.
            PrepareRequestForQueue(typedResourceRequset);
            LoadFromQueue();
            return typedResourceRequset;
        }
        
        /// <summary>
        /// Load single asset into memory
        /// </summary>
        /// <param name="referrer">GameObject that asks for resource loading</param>
        /// <param name="resourceKey">asset key should be loaded</param>
        /// <param name="actionOnLoad">action calls on loading completed</param>
        public AssetResourceRequest<T> LoadResource<T>(GameObject referrer, string resourceKey, Action<ResourceLoadedEventArgs<T>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal)
            where T: class
        {
            // The key is lower-cased before validation, because the manifest's asset keys are
            // compared in lower case throughout this class.
            resourceKey = resourceKey.ToLower();
            var requestError = CheckLoadResourceRequestParams(resourceKey, referrer);

            // The manifest lookup runs only when the earlier checks passed, because
            // CheckLoadResourceRequestParams is what guarantees Manifest is not null.
            if (requestError == null && !Manifest.AssetInfos.ContainsKey(resourceKey))
            {
                requestError = new ArgumentException("Requested asset name '" + resourceKey + "' dosesn't exists in Manifest");
            }

            // Carries the request's own ReferenceInfo (key, referrer), so the memory cache records
            // this referrer against the asset and its dependencies. IsInMemory is a live check
            // that the request can evaluate later.
            var resourceRequest                               = new AssetResourceRequest(resourceKey, typeof (T), true, priority, new ReferenceInfo(resourceKey, referrer))
            {
                IsInMemory = () => IsInMemory(resourceKey)
            };
            var typedResourceRequset                          = new AssetResourceRequest<T>(resourceRequest)
            {
                OnLoad = actionOnLoad,
                OnStep = actionOnStep
            };

            if (requestError != null)
            {
                typedResourceRequset.IsDone = true;
                if(typedResourceRequset.OnLoad != null)
                    typedResourceRequset.OnLoad(new ResourceLoadedEventArgs<T>(resourceKey, requestError, null));
                return typedResourceRequset;
            }
            
            //Load from memory
            if (IsInMemory(resourceKey))
            {
                // On a cache hit nothing is queued. OnLoad runs synchronously on the calling
                // thread, whereas queued completions go through CoroutineManager dispatch.
                typedResourceRequset.IsDone = true;
                if (typedResourceRequset.OnLoad != null)
                {
                    // Fetching through GetAssetFromMemoryCache also touches every dependency under
                    // this referrer's ReferenceInfo, the same as a fresh load would.
                    object asset            = GetAssetFromMemoryCache(Manifest.AssetInfos[resourceKey], new ReferenceInfo(resourceKey,referrer));
                    T assetAs               = null;
                    // If the cached object is not a T, OnLoad receives a null object with no
                    // error.
                    if (asset != null)
                        assetAs = asset as T;
                    var eventArgs = new ResourceLoadedEventArgs<T>(typedResourceRequset.Key, null, assetAs);
                    typedResourceRequset.OnLoad(eventArgs);
                }
            }
            else
            {
                // Not in memory: the request goes through the queue, and its completion arrives
                // through the wrapper set in PrepareRequestForQueue.
                PrepareRequestForQueue(typedResourceRequset);
                LoadFromQueue();
            }
            return typedResourceRequset;
        }



        /// <summary>
        /// Loads all keys into memory under a ReferenceInfo built from the referrer alone. The
        /// dictionary passed to actionOnLoad maps each lower-cased key to its loaded object.
        /// </summary>
        public List<AssetResourceRequest> LoadResources(GameObject referrer, List<string> resourcesKeys, Action<ResourceLoadedEventArgs<Dictionary<string, object>>> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            return LoadResources(resourcesKeys, actionOnLoad, actionOnStep, priority, true, new ReferenceInfo(referrer));
        }

        /// <summary>
        /// Preloads without loading into memory and with no ReferenceInfo. The dictionary result is
        /// reduced to a bool that is true exactly when no error was reported.
        /// </summary>
        public List<AssetResourceRequest> PreloadResources(List<string> resourcesKeys, Action<ResourceLoadedEventArgs<bool>> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            Action<ResourceLoadedEventArgs<Dictionary<string,object>>> localLoaded =
                (args) =>
                    {
                       if (actionOnLoad != null)
                       {
                           // Runs inside the dispatched callback of LoadResources, so actionOnLoad
                           // is invoked once, through the dispatcher.
                           actionOnLoad(new ResourceLoadedEventArgs<bool>(args.ResourceName, args.Error, args.Error == null));
                       }
                    };
            return LoadResources(resourcesKeys, localLoaded, actionOnStep, priority, false);
        }
        
        /// <summary>
        /// Loads every bundle listed in the manifest. An optional flag also loads them into memory.
        /// </summary>
        public List<BundleLoadRequest> PreloadAllBundles(Action<ResourceLoadedEventArgs<bool>> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal, bool loadToMemory = false)
        {
            var allBundles = new List<string>(); 
            // Any failure while reading the bundle keys leaves the list empty. LoadBundles then
            // reports "Manifest is NULL" when the manifest is missing, or an
            // ArgumentOutOfRangeException when it has no bundles.
            try
            {
                allBundles = Manifest.BundleInfos.Keys.ToList(); 
            }
            catch
            {
            }
            return LoadBundles(allBundles, actionOnLoad, actionOnStep, priority, loadToMemory);
        }
            
        /// <summary>
        /// Bundle keys are used as given (not lower-cased), and LoadBundle looks them up directly
        /// in Manifest.BundleInfos.
        /// </summary>
        public  List<BundleLoadRequest> PreloadBundles(List<string> bundleKeys, Action<ResourceLoadedEventArgs<bool>> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal, bool loadToMemory = false)
        {
            return LoadBundles(bundleKeys, actionOnLoad, actionOnStep, priority, loadToMemory);
        }

        /// <summary>
        /// Each scene's dependencies and the scene's own bundle are preloaded as two independent
        /// queued operations. Completion and progress are combined across all scenes.
        /// </summary>
        public List<SceneRequest> PreloadScenes(List<string> scenesKeys, Action<ScenesPreloadEventArgs> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            var sceneKeys = scenesKeys;
            var invoked = false;
            var invokeLock = new object();
            // Guarded by its own lock because scene and dependency callbacks can arrive from
            // different threads. actionOnLoad is dispatched at most once, for the first error or
            // for overall success.
            Action<Exception> invokeActionOnLoad = (ex) =>
            {
                lock (invokeLock)
                {
                    if(invoked || actionOnLoad == null)
                        return;
                    invoked = true;
                    CoroutineManager.Instance.Dispatch(() => actionOnLoad(new ScenesPreloadEventArgs(sceneKeys, ex)));
                }
            };


            // Validation failures are reported through the same once-only dispatched callback, and
            // the method returns null instead of a request list.
            Exception error = null;
            if (scenesKeys == null)
                error = new NullReferenceException("scenesKeys is NULL");
            else if (scenesKeys.Count == 0)
                error = new ArgumentOutOfRangeException("scenesKeys");
            else if (Manifest == null)
                error = new NullReferenceException("Manifest is NULL");
            else if (scenesKeys.Any(string.IsNullOrEmpty))
                error = new ArgumentException("Requested empty scene name");

            if (error == null)
            {
                // Keys are lower-cased only after the null and empty checks. The lower-cased list
                // replaces sceneKeys, so the completion arguments report the normalised names.
                sceneKeys = scenesKeys.Select(sceneKey => sceneKey.ToLower()).ToList();
                // All missing scenes are gathered into one message. For example, requesting "A"
                // and "b" when only "a" exists reports "b".
                if (sceneKeys.Any(sceneKey => !Manifest.SceneInfos.ContainsKey(sceneKey)))
                {
                    var faultedKeys = sceneKeys.Where(sceneKey => !Manifest.SceneInfos.ContainsKey(sceneKey)).ToArray();
                    error = new ArgumentException(string.Format("Requested scenes doesn't contains in Manifest: {0}", string.Join(", ", faultedKeys)));
                }
            }
            if (error != null)
            {
                invokeActionOnLoad(error);
                return null;
            }

            // Each array is indexed by scene position. progressMap holds each scene's latest
            // progress, and results marks scenes that have finished.
            var sceneRequests = new List<SceneRequest>(sceneKeys.Count);
            var progressMap = new float[sceneKeys.Count];
            var results = new bool[sceneKeys.Count];

            // A scene error is reported immediately. Success is reported only once every slot in
            // results is true, and the once-only guard drops later calls.
            Action<int, Exception> onSceneLoad = (index, ex) =>
            {
                results[index] = true;
                if (ex != null || results.All(result => result))
                {
                    invokeActionOnLoad(ex);
                }
            };
            // Overall progress is the mean over scenes. For example, with two scenes at 0.45 and
            // 1.0 the reported value is 1.45 / 2 = 0.725.
            Action<int, float> onSceneProgress = (index, progress) =>
            {
                if (actionOnStep == null)
                    return;
                progressMap[index] = progress;
                // The division uses the scene count, so each scene contributes equally whatever
                // its size.
                var total = progressMap.Sum() / sceneKeys.Count;
                actionOnStep(total);
            };

            for (var sceneIndex = 0; sceneIndex < sceneKeys.Count; sceneIndex++)
            {
                Exception scenePreloadError = null;
                float dependeciesProgress  = 0;
                float sceneBundleProgress  = 0;
                // Within one scene, dependencies count for 90% and the scene bundle for 10%. For
                // example, dependencies at 0.5 with the bundle at 0 give 0.9 × 0.5 + 0.1 × 0 =
                // 0.45.
                float dependenciesWeight   = 0.9f;
                float sceneBundleWeight    = 0.1f;
                var dependeciesLoaded      = false;
                var sceneBundleLoaded      = false;
                
                
                // These locals are declared inside the loop, so each scene's closures capture
                // their own index, flags and weights, not the shared loop variable.
                var keyIndex               = sceneIndex;
                var sceneKey               = sceneKeys[keyIndex];
                var sceneInfo              = Manifest.SceneInfos[sceneKey];
                var dependencies           = sceneInfo.Dependencies;
                // The lambda reads the weight variables at call time. If the weights are changed
                // below for a scene with no dependencies, this lambda uses the new values.
                Action updateProgress      = () => onSceneProgress(keyIndex, dependenciesWeight * dependeciesProgress + sceneBundleWeight * sceneBundleProgress);
                // A scene counts as finished only when both the dependency preload and the bundle
                // load have reported. The error recorded by either one is passed on.
                Action updateState         = () =>
                {
                    if (dependeciesLoaded && sceneBundleLoaded)
                        onSceneLoad(keyIndex, scenePreloadError);
                };
                
                SceneRequest sceneRequest = null;
                // This lambda uses sceneRequest, which is assigned a few statements later. That
                // works because the lambda captures the variable itself, and it only runs after
                // the assignment.
                Action<ResourceRequestEventArgs> onSceneBundleLoaded = (args) =>
                                                   {
                                                       sceneRequest.IsDone = true;
                                                       sceneBundleLoaded = true;
                                                       if (args.Error != null)
                                                           scenePreloadError = args.Error;
                                                       updateState();
                                                       // The bundle load holds a queue slot, so the slot is
                                                       // freed and the queue pumped again once the bundle
                                                       // finishes.
                                                       _resourcesLoadingQueue.FreeRequest(sceneRequest);
                                                       LoadFromQueue();
                                                   };
                Action<float> onSceneBundleProgress                  = (progressScene) =>
                                                                       {
                                                                           sceneBundleProgress = progressScene;
                                                                           updateProgress();
                                                                       };
                // The last argument is false here, but LoadScene passes true.
                // SceneRequest.LoadToMemory, which LoadSceneBundle passes on to the bundle loader,
                // takes that value.
                sceneRequest = new SceneRequest(sceneKey, priority, false)
                                       {
                                           OnInternalLoad = onSceneBundleLoaded,
                                           OnInternalStep = onSceneBundleProgress
                                       };

                List<AssetResourceRequest> dependenciesRequests = null;

                // Dependencies are preloaded without loading them into memory. Cancelling the
                // scene request cancels any of those requests that have not finished.
                if (dependencies.Count > 0)
                {
                    dependenciesRequests = PreloadResources(dependencies, args =>
                                                                              {
                                                                                  dependeciesLoaded = true;
                                                                                  if (args.Error != null)
                                                                                      scenePreloadError = args.Error;
                                                                                  updateState();
                                                                              }, progressDep =>
                                                                                     {
                                                                                         dependeciesProgress = progressDep;
                                                                                         updateProgress();
                                                                                     }, priority);
                    sceneRequest.OnCancel += () =>
                                                 {
                                                     for (var index = 0; index < dependenciesRequests.Count; index++)
                                                     {
                                                         var dependenciesRequest = dependenciesRequests[index];
                                                         if(dependenciesRequest.IsDone)
                                                             continue;
                                                         dependenciesRequest.Cancel();
                                                     }
                                                 };
                }
                else
                {
                    // With no dependencies, the dependency half counts as already done and the
                    // bundle carries all the progress weight.
                    dependeciesLoaded = true;
                    sceneBundleWeight = 1;
                    dependenciesWeight = 0;
                }

                // The scene bundle is queued after its dependency preload was queued, and each
                // scene's request is returned so the caller can cancel it.
                _resourcesLoadingQueue.AddRequest(sceneRequest);
                sceneRequests.Add(sceneRequest);
            }

            LoadFromQueue();
            return sceneRequests;
        }

        /// <summary>
        /// Dispatches on the URI scheme. Unknown schemes throw synchronously instead of going
        /// through a callback.
        /// </summary>
        public TypedResourceRequest<T> Load<T>(AssetUri assetUri, Action<ResourceLoadedEventArgs<T>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal) where T : class
        {
            var uriAsText = assetUri.AsText(false, false, false, true, true);
            var returnValue = (TypedResourceRequest<T>)null;
            switch (assetUri.Scheme)
            {
                // Manifest resources go through LoadResource with the URI's owner as referrer and
                // its text form as the asset key.
                case AssetUriScheme.ResourceStorageResources:
                    returnValue = LoadResource(assetUri.Owner, uriAsText, actionOnLoad, actionOnStep, priority);
                    break;
                case AssetUriScheme.ExternalResources:
                    // External resources are passed the URI's full ToString form, not the reduced
                    // text used for the other schemes.
                    returnValue = LoadExternalResource(assetUri.ToString(), actionOnLoad, actionOnStep, priority);
                    break;
                case AssetUriScheme.EmbeddedResources:
                case AssetUriScheme.AssetStreamResources:
                case AssetUriScheme.EditorAseetDatabaseResource:
                    // Embedded, streaming and editor asset-database URIs are mapped to a local
                    // location type and queued as LocalResourceRequest, with the same wrappers as
                    // the other typed requests.
                    var resourceLocation = LocalResourceRequest.GetLocalResourceTypeByScheme(assetUri.Scheme);
                    var resourceRequest = new LocalResourceRequest(uriAsText, resourceLocation, typeof(T), priority);
                    returnValue = new LocalResourceRequest<T>(resourceRequest)
                                      {
                                          OnLoad = actionOnLoad,
                                          OnStep = actionOnStep
                                      };
                    PrepareRequestForQueue(returnValue);
                    LoadFromQueue();
                    break;
                default:
                    throw new ArgumentException(string.Format("Undefended scheme <b>{0}</b> in assetUri", assetUri.Scheme));
            }

            return returnValue;
        }

        /// <summary>
        /// Builds an AssetUri from the path, scheme and host, and then follows the same scheme
        /// dispatch.
        /// </summary>
        public TypedResourceRequest<T> Load<T>(AssetPath assePath, AssetUriScheme scheme, string host, Action<ResourceLoadedEventArgs<T>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal) where T : class
        {
            return Load(new AssetUri(assePath, scheme, host), actionOnLoad, actionOnStep, priority);
        }

        /// <summary>
        /// Parses the string with AssetUri.Parse first, so any failure to parse surfaces from that
        /// call.
        /// </summary>
        public TypedResourceRequest<T> Load<T>(string assetUri, Action<ResourceLoadedEventArgs<T>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal) where T : class
        {
            return Load(AssetUri.Parse(assetUri), actionOnLoad, actionOnStep, priority);
        }

        /// <summary>
        /// Load scene bunble
        /// </summary>
        public SceneLoadRequest LoadScene(GameObject referrer, string sceneAssetName, Action<ResourceLoadedEventArgs<bool>> actionOnLoad, Action<ResourceLoadingProgressEventArgs> actionOnStep = null, LoadSceneMode loadMode = LoadSceneMode.Single, ResourcesPriority priority = ResourcesPriority.Normal)
        {
            // The inner SceneRequest is created with the raw name. Only the key used for
            // validation and manifest lookups is reduced to a lower-cased file name without
            // extension.
            var innerResourceRequest = new SceneRequest(sceneAssetName, priority, true);
            var request              = new SceneLoadRequest(innerResourceRequest)
            {
                OnLoad = actionOnLoad,
                OnStep = actionOnStep
            };

            // For example, "Levels/Town.unity" becomes "town". A null name skips this step and
            // then fails the empty-key check below.
            if (sceneAssetName != null)
                sceneAssetName = Path.GetFileNameWithoutExtension(sceneAssetName).ToLower();
            //Check request parameters
            Exception error = CheckLoadResourceRequestParams(sceneAssetName, referrer);
            
            if (error == null && !Manifest.SceneInfos.ContainsKey(sceneAssetName))
                error = new ArgumentException(string.Format("Requested scene name {0} does not exist in manifest", sceneAssetName));

            // Validation errors call actionOnLoad directly and synchronously (not dispatched), and
            // the request is marked done only after that callback returns.
            if (error != null)
            {
                actionOnLoad(new ResourceLoadedEventArgs<bool>(sceneAssetName, error, false));
                request.IsDone = true;
                return request;
            }
            
            var sceneInfo                                        = Manifest.SceneInfos[sceneAssetName];
            var unloadBefore                                     = new List<string>();
            var unloadAfter                                      = new List<string>();
            ReferenceInfo prevSceneReferenceInfo                 = null;
            // The new scene's dependencies are loaded under (scene name, referrer). The previous
            // scene's assets were referenced under that scene's own ReferenceInfo.
            var currentSceneReferenceInfo                        = new ReferenceInfo(sceneAssetName, referrer);
            // Dependencies of the current scene are pre-released only for a single-mode load by a
            // different referrer. For an additive load, or a reload by the same referrer,
            // nothing is released here.
            var unloadDependenciesBeforeLoad                     = !string.IsNullOrEmpty(_sceneManager.CurrentSceneName) && loadMode == LoadSceneMode.Single && _sceneManager.CurrentSceneReferrer != null && _sceneManager.CurrentSceneReferrer != referrer;
            if (unloadDependenciesBeforeLoad)
            {
                var sceneInfoPrevious                            = Manifest.SceneInfos[_sceneManager.CurrentSceneName.ToLower()];
                var prevDependedencies                           = Manifest.GetSceneDependencies(sceneInfoPrevious).Select(item => item.Name);
                var curDependedencies                            = Manifest.GetSceneDependencies(sceneInfo).Select(item => item.Name);
                prevSceneReferenceInfo                           = new ReferenceInfo(_sceneManager.CurrentSceneName, _sceneManager.CurrentSceneReferrer);
                // These are the previous scene's dependencies that the new scene does not use.
                // They are released before loading starts.
                unloadBefore                                     = prevDependedencies.Except(curDependedencies).ToList();
                // Shared dependencies are released from the previous scene only after the new
                // scene's dependency load completes. By then they are also referenced under the
                // new scene, so they stay referenced throughout the switch.
                unloadAfter                                      = prevDependedencies.Intersect(curDependedencies).ToList();
            }
            
            // This local is replaced later by the list from LoadResources. The cancel action
            // captures the variable, so it iterates whichever list is current when cancellation
            // runs.
            var loadingAssetsRequest                             = new List<AssetResourceRequest>();
            var loadedAssetsKeys                                 = new List<string>(); 
            // Called at each stage boundary. If the request was cancelled, it releases everything
            // loaded so far under this scene's reference, reports OperationCanceledException and
            // tells the caller to stop.
            Func<bool> checkLoadingCanceled                      = () =>
                                                                   {

                var isCanceled = request.IsCanceled;
                // Each loaded key is expanded to its dependency closure, and the merged list is
                // de-duplicated, so an asset shared by two loaded keys is released once.
                if (isCanceled && loadedAssetsKeys.Count > 0)
                {
                    var assetsForUnload =  new List<string>();
                    for (int index = 0, count = loadedAssetsKeys.Count; index < count; index++)
                    {
                        var key = loadedAssetsKeys[index];
                        var dependencies =  Manifest.GetAssetWithDependencies(Manifest.AssetInfos[key]);
                        assetsForUnload.AddRange(dependencies.Select(item => item.Name));
                    }
                    assetsForUnload = assetsForUnload.Distinct().ToList();
                    Unload(assetsForUnload, currentSceneReferenceInfo);
                }

                // The cancellation result calls request.OnLoad directly, not through the
                // dispatcher used by onResult.
                if(isCanceled)
                    request.OnLoad(new ResourceLoadedEventArgs<bool>(sceneAssetName, new OperationCanceledException(), false));
                return isCanceled;
            };
            // Cancellation only stops asset requests that are still running. Completed ones are
            // left for checkLoadingCanceled to release at the next stage.
            Action cancelLoadingAction = () =>
                                         {
                                             for (int index = 0, count = loadingAssetsRequest.Count; index < count; index++)
                                             {
                                                 var assetLoadingRequest = loadingAssetsRequest[index];
                                                 if(assetLoadingRequest.IsDone)
                                                     continue;
                                                 assetLoadingRequest.Cancel();
                                             }
                                         };
            request.OnCancel += cancelLoadingAction;
            // Final results are dispatched through CoroutineManager. Progress updates call OnStep
            // directly from whichever thread reports them.
            Action<Exception, bool> onResult = (exception, value) =>
                                   {
                                       if (request.OnLoad != null)
                                           CoroutineManager.Instance.Dispatch(() => 
                                               request.OnLoad(new ResourceLoadedEventArgs<bool>(sceneAssetName, exception, value))
                                               );
                                   };
            Action<float> onProgress = (progress) =>
                                       {
                                           if (request.OnStep != null)
                                               request.OnStep(new ResourceLoadingProgressEventArgs(sceneAssetName, progress)); 
                                       };
            // Runs after the scene itself finishes loading. Only then is the previous scene's
            // bundle unloaded and success reported.
            Action onLoadLevelCoroutine                          = () =>
                                                                   {
                                                                       //unload the previous scene bundle
                                                                       if (prevSceneReferenceInfo != null)
                                                                       {
                                                                           // The previous bundle is located through its scene
                                                                           // key, which is the RequestKey stored in
                                                                           // prevSceneReferenceInfo.
                                                                           _bundleLoader.Unload(Manifest.GetBundleByAssetName(prevSceneReferenceInfo.RequestKey).Name, true);
                                                                       }
                                                                       onResult(null, true);
                                                                   };
            // Maps the bundle's download progress onto the scene's overall progress scale with
            // LerpProgress(2, 4, 1). This variable is replaced when the scene has no dependencies.
            Action<float> onSceneBundleProcess                   = (progress) =>
                              {
                                  onProgress(progress.LerpProgress(2, 4, 1));
                              };
            // A bundle error ends the load with that error. A cancellation after the bundle loaded
            // is caught here, before any scene activation starts.
            Action<ResourceRequestEventArgs> onSceneBundleLoaded = (objectLoadedEventArgs) =>
                              {
                                  if (objectLoadedEventArgs.Error != null)
                                  {
                                      onResult(objectLoadedEventArgs.Error, false);
                                      return;
                                  }
                                  if (checkLoadingCanceled())
                                      return;

                                  // Scene activation reports its own progress through
                                  // LerpProgress(3, 4, 1) and completes through
                                  // onLoadLevelCoroutine.
                                  _sceneManager.LoadSceneAsync(referrer, sceneInfo.Name, loadMode, onLoadLevelCoroutine, progress =>
                                                                                                                    {
                                                                                                                        onProgress(progress.LerpProgress(3, 4, 1));
                                                                                                                    });
                              };

            // Runs once all dependencies are loaded, or is called directly with an empty result
            // when the scene has none. It records which keys were loaded so that a later
            // cancellation can release them.
            Action<ResourceLoadedEventArgs<Dictionary<string, object>>>actionAfterDependeciesLoaded
                = (onLoadArgs) =>
                 {
                     if (onLoadArgs.Error != null)
                     {
                         onResult(onLoadArgs.Error, false);
                         return;
                     }
                     if (onLoadArgs.Object != null)
                     {
                         loadedAssetsKeys = onLoadArgs.Object.Keys.ToList();
                     }
                     if (checkLoadingCanceled())
                         return;

                     // Shared dependencies are released from the old scene here, only after they
                     // have also been loaded under the new scene.
                     if (prevSceneReferenceInfo != null)
                     {
                         Unload(unloadAfter, prevSceneReferenceInfo);
                     }

                     // The bundle callbacks are attached just before the start. The inner request
                     // is started directly rather than through the loading queue, so it does not
                     // wait for a free slot.
                     innerResourceRequest.OnInternalStep = onSceneBundleProcess;
                     innerResourceRequest.OnInternalLoad = onSceneBundleLoaded;
                     LoadSceneBundle(innerResourceRequest);
                 };

            //unload dependencies that are not shared with the current scene
            if (prevSceneReferenceInfo != null)
            {                
                // The dependencies used only by the previous scene are released synchronously,
                // before any loading begins.
                Unload(unloadBefore, prevSceneReferenceInfo);                    
            }

            if (sceneInfo.Dependencies.Count > 0)
            {
                // Dependencies fill the first half of the overall progress: a dependency progress
                // of 0.6 is reported as 0.3.
                loadingAssetsRequest = LoadResources(sceneInfo.Dependencies, 
                                                     actionAfterDependeciesLoaded, 
                                                     progress =>
                                                     {
                                                         onProgress(progress/2);
                                                     }, ResourcesPriority.Normal, true, currentSceneReferenceInfo);  
            }
            else
            {
                // With no dependencies, bundle progress is scaled to three quarters, for example
                // 0.8 becomes 0.6. The dependencies-loaded handler reads this variable when it
                // runs, so it picks up the reassignment.
                onSceneBundleProcess = progress =>
                                           {
                                               onProgress(progress*3/4);
                                           };
                // The empty result (null dictionary) leaves loadedAssetsKeys empty, so a
                // cancellation here has nothing to release.
                actionAfterDependeciesLoaded(new ResourceLoadedEventArgs<Dictionary<string, object>>(sceneInfo.Name, null, null));
            }

            return request;
        }

        /// <summary>
        /// Return in-memory resource by it's name
        /// </summary>
        /// <typeparam name="T">Resource type</typeparam>
        /// <param name="referrer">GameObject referrer</param>
        /// <param name="assetName">Resource name</param>
        public T GetLoadedAsset<T>(GameObject referrer, string assetName) where T : class
        {
            // Throws instead of using callbacks. The asset must already be in memory, and fetching
            // it also touches its dependencies under this referrer's reference.
            assetName                   = assetName.ToLower();
            Exception requestExceprion  = CheckLoadResourceRequestParams(assetName, referrer);
            if (requestExceprion == null && !IsInMemory(assetName))
            {
                requestExceprion        = new ArgumentException(string.Format("Asset with name '{0}' didn't loaded to memory", assetName));
            }
            if (requestExceprion != null)
            {
                throw requestExceprion;
            }
            var asset                   = GetAssetFromMemoryCache(Manifest.AssetInfos[assetName], new ReferenceInfo(assetName,referrer));
            // Returns null when the cached object is not a T.
            return asset as T;
        }

        /// <summary>
        /// Requests every entry of the asset's dependency list from the cache under the given
        /// reference, then returns the cache's object for the asset itself. Dependencies are
        /// therefore touched under the same ReferenceInfo as the asset.
        /// </summary>
        private object GetAssetFromMemoryCache(AssetInfo assetInfo, ReferenceInfo referenceInfo)
        {
            var dependencyAssetNames = Manifest.GetAssetWithDependencies(assetInfo);
            for (int index = 0, count = dependencyAssetNames.Count; index < count; index++)
            {
                var assetDepInfo = dependencyAssetNames[index];
                _assetMemoryCache.Get(assetDepInfo.Name, referenceInfo);
            }
            return _assetMemoryCache.Get(assetInfo.Name, referenceInfo);
        }
        
        #region Methods Implementation

        /// <summary>
        /// Resolves the asset and its dependency closure from the manifest, then releases all of
        /// them under the given reference. A key with no bundle or no asset entry throws.
        /// </summary>
        private void UnloadWithDependencies(string assetKey, ReferenceInfo referenceInfo)
        {
            if (referenceInfo == null)
                throw new ArgumentNullException("referenceInfo");

            var bundleInfo = Manifest.GetBundleByAssetName(assetKey.ToLower());
            if (bundleInfo == null)
            {
                throw new Exception("No such asset to unload:" + assetKey);
            }
            AssetInfo loadedInfo;
            if (!Manifest.AssetInfos.TryGetValue(assetKey.ToLower(), out loadedInfo))
            {
                throw new Exception("No such asset to unload:" + assetKey);
            }            
            // The whole closure is released together, so the dependencies that were touched for
            // this asset lose this reference at the same time.
            var unloadDependencies = Manifest.GetAssetWithDependencies(loadedInfo).Select(item => item.Name).ToList();
            Unload(unloadDependencies, referenceInfo);
        }

        /// <summary>
        /// The cache returns the keys it actually dropped, and only those keys are checked when
        /// deciding which bundles to unload.
        /// </summary>
        private void Unload(List<string> assetKeys, ReferenceInfo referenceInfo)
        {
            if (referenceInfo == null)
                throw new ArgumentNullException("referenceInfo");

            var unloadedAssetsKeys = _assetMemoryCache.Unload(referenceInfo, assetKeys).ToList();
            UnloadUnusedBundles(unloadedAssetsKeys);
        }

        /// <summary>
        /// Returns the first problem found, checking an empty key, then a null referrer, then a
        /// null manifest, or returns null. The caller decides whether to throw it or report it.
        /// </summary>
        private Exception CheckLoadResourceRequestParams(string assetName, GameObject referrer)
        {
            Exception resultException = null;
            if (string.IsNullOrEmpty(assetName))
            {
                resultException = new ArgumentException("Requested empty request key");
            }
            else if (referrer == null)
            {
                resultException = new NullReferenceException("Owner game object has not been set for " + assetName + " loading.");
            }
            else if (Manifest == null)
            {
                resultException = new NullReferenceException("Manifest is NULL");
            }
            return resultException;
        }

        /// <summary>
        /// Queues one AssetResourceRequest per key and reports once: the first error (after
        /// cancelling the requests still pending), or the full result dictionary after the last
        /// request finishes. Returns null when validation fails.
        /// </summary>
        private List<AssetResourceRequest> LoadResources(List<string> resourcesKeys
                                                       , Action<ResourceLoadedEventArgs<Dictionary<string, object>>> actionOnLoad
                                                       , Action<float> actionOnStep = null
                                                       , ResourcesPriority priority = ResourcesPriority.Normal
                                                       , bool loadToMemory = false
                                                       , ReferenceInfo referenceInfo = null)
        {
            // Ensures actionOnLoad is dispatched at most once. Error and success paths both go
            // through it, so a success that arrives after an error is ignored.
            var invoked = false;
            Action<string, Exception, Dictionary<string, object>> invokeActionOnLoad = (resourceKey, exception, data) =>
                                 {
                                     if(invoked || actionOnLoad == null)
                                        return;
                                     invoked = true;
                                     CoroutineManager.Instance.Dispatch(() => actionOnLoad(new ResourceLoadedEventArgs<Dictionary<string, object>>(resourceKey, exception, data)));
                                 };

            // A null manifest, a null or empty key list, or any empty key is reported through the
            // once-only callback, and no request is queued.
            Exception error = null;
            if (Manifest == null)
                error = (new NullReferenceException("Manifest is NULL"));
            else if (resourcesKeys == null)
                error = (new NullReferenceException("bundlesKeys is NULL"));
            else if (resourcesKeys.Count == 0)
                error = (new ArgumentOutOfRangeException("resourcesKeys"));
            else if (resourcesKeys.Any(string.IsNullOrEmpty))
                error = new ArgumentException("Requested empty resource name");
            if (error != null)
            {
                invokeActionOnLoad(null, error, null);
                return null;
            }

            var queuedRequests = new List<AssetResourceRequest>();
            var loadedResources = new Dictionary<string, object>(resourcesKeys.Count);

            
            // On the first failing item, every request that is neither done nor cancelled is
            // cancelled, and the error is reported with that item's key.
            Action<string, Exception> onItemError = (resourceKey, exception) =>
                                 {
                                     var requestToCancel =new List<AssetResourceRequest>(queuedRequests.Where(item => !item.IsDone && !item.IsCanceled));
                                     for (int index = 0, count = requestToCancel.Count; index < count; index++)
                                     {
                                         var resourceRequest = requestToCancel[index];
                                         resourceRequest.Cancel();
                                     }
                                     invokeActionOnLoad(resourceKey, exception, null);                        
                                 };

            // Adds under a lock because items complete on different threads. Dictionary.Add throws
            // if the same key completes twice, for example when a key is repeated in the input
            // list.
            Action<string,object> onItemLoad      = (resourceKey,obj) =>
                                 {
                                     lock (loadedResources)
                                     {
                                         loadedResources.Add(resourceKey, obj);
                                         // The loaders set IsDone before invoking the completion,
                                         // so the item completing now already counts as done. The
                                         // last item to finish therefore sees no pending requests
                                         // and reports the dictionary.
                                         if (!queuedRequests.Any(item => !item.IsDone && !item.IsCanceled))
                                         {
                                            invokeActionOnLoad(null, null, loadedResources);                                       
                                         }
                                     }
                                 };
            // Overall progress is the mean of the per-item values. For example, with three keys at
            // 1, 0.5 and 0 the reported value is 0.5.
            var progressMap = new float[resourcesKeys.Count];
            Action<int,float> onItemStepProgres   = (index, progress) =>
                                 {
                                     if(actionOnStep == null)
                                        return;
                                     progressMap[index] = progress;
                                     var sum = 0f;
                                     var count = progressMap.Length;
                                     for (var i = 0; i < count; i++)
                                     {
                                         var p = progressMap[i];
                                         sum += p;
                                     }
                                     actionOnStep(sum/count);
                                 };
            for (var index = 0; index < resourcesKeys.Count; index++)
            {
                var requestIndex = index;
                var resourceKey = resourcesKeys[index].ToLower();
                // Keys are lower-cased individually here. The ReferenceInfo passed in is shared by
                // every item, so they are all referenced under the same key and referrer.
                var resourceRequest = new AssetResourceRequest(resourceKey, null, loadToMemory, priority, referenceInfo)
                                          {
                                              IsInMemory = () => IsInMemory(resourceKey)
                                          };
                queuedRequests.Add(resourceRequest);

                // Each item reports success or failure, frees its own queue slot and pumps the
                // queue again, so waiting requests can start.
                Action<ResourceRequestEventArgs> onItemLoaded = (args) =>
                                {
                                    if (args.Error == null)
                                    {
                                        onItemLoad(resourceRequest.Key, args.Data);
                                    }
                                    else
                                    {
                                        onItemError(resourceRequest.Key, args.Error);
                                    }
                                    _resourcesLoadingQueue.FreeRequest(resourceRequest);
                                    LoadFromQueue();
                                };

                Action<float> onItemProgress = (progress) =>
                                              {
                                                  onItemStepProgres(requestIndex, progress);
                                              };
                resourceRequest.OnInternalLoad = onItemLoaded;
                resourceRequest.OnInternalStep = onItemProgress;                
                _resourcesLoadingQueue.AddRequest(resourceRequest);
            }
            LoadFromQueue();
            return queuedRequests;
        }

        /// <summary>
        /// Same once-only, cancel-on-first-error pattern as LoadResources, but with one
        /// BundleLoadRequest per bundle key and a bool result.
        /// </summary>
        private List<BundleLoadRequest> LoadBundles(List<string> bundlesKeys, Action<ResourceLoadedEventArgs<bool>> actionOnLoad, Action<float> actionOnStep = null, ResourcesPriority priority = ResourcesPriority.Normal, bool loadToMemory = false)
        {
            var invoked = false;
            Action<string, Exception, bool> invokeActionOnLoad = (resourceKey, exception, data) =>
                                 {
                                     if(invoked || actionOnLoad == null)
                                        return;
                                     invoked = true;
                                     CoroutineManager.Instance.Dispatch(() => actionOnLoad(new ResourceLoadedEventArgs<bool>(resourceKey, exception, data)));
                                 };

            Exception error = null;
            if (Manifest == null)
                error = (new NullReferenceException("Manifest is NULL"));
            else if (bundlesKeys == null)
                error = (new NullReferenceException("bundlesKeys is NULL"));
            else if (bundlesKeys.Count == 0)
                error = (new ArgumentOutOfRangeException("bundlesKeys"));
            else if (bundlesKeys.Any(string.IsNullOrEmpty))
                error = new ArgumentException("Requested empty bundle key");
            if (error != null)
            {
                invokeActionOnLoad(null, error, false);
                return null;
            }

            var queuedRequests = new List<BundleLoadRequest>();
            // Used only as a lock target and to count completions. Add throws if the same bundle
            // key completes twice.
            var loadedBundles = new Dictionary<string, bool>(bundlesKeys.Count);

            
            Action<string, Exception> onItemError = (resourceKey, exception) =>
                                 {
                                     var requestToCancel = new List<BundleLoadRequest>(queuedRequests.Where(item => !item.IsDone && !item.IsCanceled));
                                     for (int index = 0, count = requestToCancel.Count; index < count; index++)
                                     {
                                         var resourceRequest = requestToCancel[index];
                                         resourceRequest.Cancel();
                                     }
                                     invokeActionOnLoad(resourceKey, exception, false);                        
                                 };

            Action<string> onItemLoad = (bundleKey) =>
                                 {
                                     lock (loadedBundles)
                                     {
                                         loadedBundles.Add(bundleKey, true);
                                         if (!queuedRequests.Any(item => !item.IsDone && !item.IsCanceled))
                                         {
                                            invokeActionOnLoad(null, null, true);                                       
                                         }
                                     }
                                 };
            var progressMap = new float[bundlesKeys.Count];
            Action<int, float> onItemStepProgres = (index, progress) =>
                                 {
                                     if(actionOnStep == null)
                                         return;
                                     progressMap[index] = progress;
                                     var sum = 0f;
                                     var count = progressMap.Length;
                                     for (var i = 0; i < count; i++)
                                     {
                                         var p = progressMap[i];
                                         sum += p;
                                     }
                                     actionOnStep(sum / count);
                                 };
            for (var index = 0; index < bundlesKeys.Count; index++)
            {
                var requestIndex = index;
                var resourceKey = bundlesKeys[index];
                // Bundle keys are taken as given. A key not present in Manifest.BundleInfos fails
                // inside LoadBundle and cancels the rest of the batch through onItemError.
                var resourceRequest = new BundleLoadRequest(resourceKey, priority, loadToMemory);
                queuedRequests.Add(resourceRequest);

                Action<ResourceRequestEventArgs> onItemLoaded = (args) =>
                                {
                                    if (args.Error == null)
                                    {
                                        onItemLoad(resourceRequest.Key);
                                    }
                                    else
                                    {
                                        onItemError(resourceRequest.Key, args.Error);
                                    }
                                    _resourcesLoadingQueue.FreeRequest(resourceRequest);
                                    LoadFromQueue();
                                };
                Action<float> onItemProgress = (progress) =>
                                              {
                                                  onItemStepProgres(requestIndex, progress);
                                              };
                resourceRequest.OnInternalLoad = onItemLoaded;
                resourceRequest.OnInternalStep = onItemProgress;
                _resourcesLoadingQueue.AddRequest(resourceRequest);
            }
            LoadFromQueue();
            return queuedRequests;
        }

        /// <summary>
        /// Attaches the shared completion and progress wrappers that every typed request uses, then
        /// queues the request. It does not start anything; callers pump with LoadFromQueue.
        /// </summary>
        private void PrepareRequestForQueue<T>(TypedResourceRequest<T> resourceRequest)
            where T : class
        {
            // The completion is dispatched only when OnLoad is set. The queue slot is freed and
            // the queue pumped in every case, so a request without a callback still releases its
            // slot.
            resourceRequest.OnInternalLoad = args =>
                                   {
                                       if(resourceRequest.OnLoad != null)
                                       {
                                           T resultObject = null;
                                           if (args.Data != null)
                                           {
                                               // Data of another type becomes a null result with no
                                               // error. For example, requesting Texture2D for an
                                               // asset that loads as a GameObject gives null.
                                               resultObject = args.Data as T;
                                           }
                                           CoroutineManager.Instance
                                                           .Dispatch(
                                                               () => resourceRequest.OnLoad(
                                                                     new ResourceLoadedEventArgs<T>(resourceRequest.Key, args.Error, resultObject)
                                                                     )
                                                                    );
                                       }
                                       _resourcesLoadingQueue.FreeRequest(resourceRequest);
                                       LoadFromQueue();
                                   };
            // Progress is stored on the request and OnStep is called directly, without dispatch,
            // from whichever thread the loader reports on.
            resourceRequest.OnInternalStep = (progress) =>
                                   {
                                       resourceRequest.Progress = progress;
                                       if (resourceRequest.OnStep != null)
                                           resourceRequest.OnStep(new ResourceLoadingProgressEventArgs(resourceRequest.Key, progress));
                                   };
            _resourcesLoadingQueue.AddRequest(resourceRequest);
        }
        
        /// <summary>
        /// From any thread other than the worker, this only sets the pump flag and wakes the
        /// worker. On the worker it starts requests until the queue returns none.
        /// </summary>
        private void LoadFromQueue()
        {
            
            if (!Thread.CurrentThread.Equals(_workingThread))
            {
                lock (_workingThread)
                {
                    _queuePumpRequested = true;
                    Monitor.Pulse(_workingThread);
                    return;
                }
            }
            // The queue decides which request starts next and returns null when it starts none.
            // The loop below keeps starting requests until that happens.
            var currentResourceRequest = _resourcesLoadingQueue.TryStartNextRequest();

            // The loaders only start their work and return. Completion callbacks later free the
            // slots and call this method again.
            while (currentResourceRequest != null)
            {
                if (currentResourceRequest.IsInstanceOf<AssetResourceRequest>())
                {
                    LoadAsset(currentResourceRequest.As<AssetResourceRequest>());
                }
                else if (currentResourceRequest.IsInstanceOf<ExternalResourceRequest>())
                {
                    LoadExternal(currentResourceRequest.As<ExternalResourceRequest>());
                }
                else if(currentResourceRequest.IsInstanceOf<SceneRequest>())
                {
                    LoadSceneBundle(currentResourceRequest.As<SceneRequest>());
                }
                else if (currentResourceRequest.IsInstanceOf<LocalResourceRequest>())
                {
                    LoadLocal(currentResourceRequest.As<LocalResourceRequest>());
                }
                else if (currentResourceRequest.IsInstanceOf<BundleLoadRequest>())
                {
                    LoadBundle(currentResourceRequest.As<BundleLoadRequest>());
                }
                else
                {
                    // An unrecognised request gets its slot freed, and a nested pass drains the
                    // remaining queue before the throw, so the other requests do not stay waiting
                    // behind it.
                    _resourcesLoadingQueue.FreeRequest(currentResourceRequest);
                    LoadFromQueue();
                    throw new Exception(string.Format("{0}: Unknown resource request type - '{1}'.", GetType(), currentResourceRequest.GetType()));
                }
                currentResourceRequest = _resourcesLoadingQueue.TryStartNextRequest();
            }
        }
        
        /// <summary>
        /// Loads the single bundle that contains the scene key. Any exception while resolving or
        /// starting the load goes to the request's completion instead of propagating.
        /// </summary>
        private void LoadSceneBundle(SceneRequest sceneRequest)
        {
            try
            {
                var bundleInfo = Manifest.GetBundleByAssetName(sceneRequest.Key);
                var bundlesForLoad = new List<BundleInfo>
                {
                    bundleInfo
                };
                // The status is set before the load starts, so it already reads Loading while the
                // bundle loader is running.
                sceneRequest.RequestStatus = RequestStatus.Loading;
                _bundleLoader.LoadBundles(bundlesForLoad,
                                          sceneRequest.OnInternalStep,
                                          args =>
                                          {
                                              sceneRequest.OnInternalLoad(new ResourceRequestEventArgs(args.Object, args.Error));
                                          }, sceneRequest.LoadToMemory);
            }
            catch (Exception ex)
            {
                sceneRequest.OnInternalLoad(new ResourceRequestEventArgs(ex));
            }
        }

        /// <summary>
        /// Downloads raw bytes for the key and converts them with the creator bound for the
        /// request's type. Download failures and start-up exceptions both go to the same
        /// completion.
        /// </summary>
        private void LoadExternal(ExternalResourceRequest currentResourceRequest)
        {
            Action<ResourceRequestEventArgs> onInternalLoad = args =>
                                                              {
                                                                  currentResourceRequest.IsDone = true;
                                                                  currentResourceRequest.OnInternalLoad(args);
                                                              };
            Action<ObjectLoadedEventArgs<byte[]>> callBackFileLoadCompleted = (data) =>
                                                                 {
                                                                     
                                                                     if (data.Success)
                                                                     {
                                                                         currentResourceRequest.RequestStatus = RequestStatus.LoadingToMemory;
                                                                         // The creator is picked by the ResourceType recorded
                                                                         // on the request, which is the T that
                                                                         // LoadExternalResource checked when the request was
                                                                         // created.
                                                                         var obj = _resourceDataCreators[currentResourceRequest.ResourceType].Create(data.Object)
                                                                             ;
                                                                         onInternalLoad(new ResourceRequestEventArgs(obj));
                                                                         return;
                                                                     }
                                                                     onInternalLoad(new ResourceRequestEventArgs(data.Error));
                                                                 };
            
            try
            {
                currentResourceRequest.RequestStatus = RequestStatus.Loading;
                _bundleLoader.LoadData(currentResourceRequest.Key, currentResourceRequest.OnInternalStep, callBackFileLoadCompleted);
            }
            catch (Exception ex)
            {
                onInternalLoad(new ResourceRequestEventArgs(ex));
            }
        }

        /// <summary>
        /// Loads from a local location into the memory cache, keyed by asset path, with no
        /// ReferenceInfo. A cached object is reused and goes through the same completion path.
        /// </summary>
        private void LoadLocal(LocalResourceRequest currentResourceRequest)
        {
            var assetPath                    = currentResourceRequest.AssetPath;
            // Both the cache-hit path and the fresh load go through this callback, so the object
            // is added to the memory cache on each completion before the request is completed.
            Action<ObjectLoadedEventArgs<UnityEngine.Object>> callBackFileLoadCompleted = (data) =>
                                                                              {
                                                                                  _assetMemoryCache.Add(null, assetPath, data, currentResourceRequest.Priority);
                                                                                  currentResourceRequest.OnInternalLoad(new ResourceRequestEventArgs(data));
                                                                              };
            
            try
            {
                if (_assetMemoryCache.Contains(assetPath))
                {
                    callBackFileLoadCompleted(new ObjectLoadedEventArgs<UnityEngine.Object>(_assetMemoryCache.Get(assetPath, null) as UnityEngine.Object));
                }
                else
                {
                    currentResourceRequest.RequestStatus = RequestStatus.LoadingToMemory;
                    _localResourceLoader.LoadResource(currentResourceRequest.AssetPath, currentResourceRequest.ResourceLocationType, currentResourceRequest.ResourceType, callBackFileLoadCompleted, currentResourceRequest.OnInternalStep);
                }
            }
            catch (Exception ex)
            {
                currentResourceRequest.OnInternalLoad(new ResourceRequestEventArgs(ex));
            }

        }

        /// <summary>
        /// Resolves the asset's dependency closure, loads only the bundles holding assets not yet
        /// in memory, optionally extracts those assets into the cache, and then completes the
        /// request. Manifest errors complete it with an error.
        /// </summary>
        private void LoadAsset(AssetResourceRequest currentResourceRequest)
        {
            AssetInfo manifestAssetInfo;
            // Each completion path first marks the request done and sets progress to 1, so batch
            // callers see the request as finished when they are notified.
            Action<ResourceRequestEventArgs> onInternalLoad = (args)=>
                                                              {
                                                                  currentResourceRequest.IsDone = true;
                                                                  currentResourceRequest.OnInternalStep(1);
                                                                  currentResourceRequest.OnInternalLoad(args);
                                                              };
            
            // This lookup only validates the key. Its result is discarded, and any exception
            // becomes the request's error.
            try
            {
                Manifest.GetBundleByAssetName(currentResourceRequest.Key);
            }
            catch (Exception ex)
            {
                onInternalLoad(new ResourceRequestEventArgs(ex));
                return;
            }


            try
            {
                Manifest.AssetInfos.TryGetValue(currentResourceRequest.Key, out manifestAssetInfo);
            }
            catch (Exception ex)
            {
                onInternalLoad(new ResourceRequestEventArgs(ex));
                return;
            }
            try
            {
                // The closure is taken from the manifest entry found above. Everything already in
                // memory is filtered out next.
                var dependencyAssetInfos =  Manifest.GetAssetWithDependencies(manifestAssetInfo);
                var assetsNeadForLoad = dependencyAssetInfos.Where(item => !_assetMemoryCache.Contains(item.Name));
                // Maps each missing asset to its bundle. For example, assets a and b in bundle X
                // and c in bundle Y give a→X, b→X, c→Y.
                var bundlesForLoad    = assetsNeadForLoad.ToDictionary(assetInfo => assetInfo, assetInfo => Manifest.GetBundleByAssetName(assetInfo.Name));
                // Runs once the needed assets are in memory. It completes with the asset, or with
                // an error if the asset is still missing from the cache.
                Action getAssetFromMemory =
                    () =>
                    {
                        var result = default(ResourceRequestEventArgs);
                        if (_assetMemoryCache.Contains(currentResourceRequest.Key))
                        {
                            result = new ResourceRequestEventArgs(GetAssetFromMemoryCache(manifestAssetInfo, currentResourceRequest.ReferenceInfo));
                        }
                        else
                        {
                            result = new ResourceRequestEventArgs(new Exception(string.Format("Asset '{0}' not loaded", currentResourceRequest.Key)));
                        }
                        // A cancelled request releases what it just referenced, frees its slot and
                        // pumps the queue, but never calls its completion. Batch callers are not
                        // notified about it.
                        if (currentResourceRequest.IsCanceled)
                        {
                            Unload(currentResourceRequest.ReferenceInfo.Referrer, currentResourceRequest.Key);
                            _resourcesLoadingQueue.FreeRequest(currentResourceRequest);
                            LoadFromQueue();
                            return;
                        }
                        onInternalLoad(result);
                    };

                // True when every asset in the closure is already cached, so no bundle has to be
                // loaded.
                var emptyRequest = bundlesForLoad.Count == 0;

                if (emptyRequest)
                {
                    //If all asset loaded from memory already, not need to get asset from unloaded bundles, else get assets from memory;
                    if (currentResourceRequest.LoadToMemory)
                    {
                        // A ReferenceInfo without a request key, such as the one LoadResources
                        // builds from a referrer alone, is rebuilt with the asset's key before the
                        // cache is touched.
                        if (currentResourceRequest.ReferenceInfo.RequestKey == null)
                        {
                            currentResourceRequest.ReferenceInfo = new ReferenceInfo(currentResourceRequest.Key, currentResourceRequest.ReferenceInfo.Referrer);
                        }
                        getAssetFromMemory();
                    }
                    else
                    {
                        // A preload that finds everything already in memory completes successfully
                        // with no data.
                        onInternalLoad(new ResourceRequestEventArgs());
                    }
                }
                else
                {
                    //Get assets after assets loaded in memory
                    Action<Dictionary<AssetInfo, UnityEngine.Object>> callBackAssetLoadComleted = (assetObjects) =>
                                                                                      {
                                                                                          getAssetFromMemory();
                                                                                      };

                    // A bundle failure completes the request with that error. For a preload,
                    // bundle success completes it with no data and no extraction.
                    Action<ObjectLoadedEventArgs<Dictionary<BundleInfo, AssetBundle>>> callBackBundleLoadingCompleted = (response) =>
                                                                                                                          {
                                                                                                                              if (!response.Success)
                                                                                                                              {
                                                                                                                                  onInternalLoad(new ResourceRequestEventArgs(response.Error));
                                                                                                                                  return;
                                                                                                                              }
                                                                                                                              // Extraction fills the last third of the progress:
                                                                                                                              // download progress is scaled to the first two
                                                                                                                              // thirds, and cache loading is mapped onto the rest
                                                                                                                              // with LerpProgress(2, 3, 1).
                                                                                                                              if (currentResourceRequest.LoadToMemory)
                                                                                                                              {
                                                                                                                                  Action<float> onProgress = progress =>
                                                                                                                                                           {
                                                                                                                                                               currentResourceRequest.OnInternalStep(progress.LerpProgress(2, 3, 1));
                                                                                                                                                           };
                                                                                                                                  var assetsLoadingData = response.Object;
                                                                                                                                  // The loaded bundles are keyed by BundleInfo, so
                                                                                                                                  // each missing asset is paired with the AssetBundle
                                                                                                                                  // object its bundle produced.
                                                                                                                                  var assetAndItsBundles = bundlesForLoad.ToDictionary(item => item.Key, item => assetsLoadingData[item.Value]);
                                                                                                                                  try
                                                                                                                                  {
                                                                                                                                      currentResourceRequest.RequestStatus = RequestStatus.LoadingToMemory;
                                                                                                                                      _assetMemoryCache.GetAssetsFromBundles(assetAndItsBundles,
                                                                                                                                          callBackAssetLoadComleted,
                                                                                                                                          onProgress,
                                                                                                                                          currentResourceRequest.ReferenceInfo, 
                                                                                                                                          currentResourceRequest.Priority);
                                                                                                                                  }
                                                                                                                                  catch(Exception ex)
                                                                                                                                  {
                                                                                                                                      onInternalLoad(new ResourceRequestEventArgs(ex));
                                                                                                                                  }
                                                                                                                              }
                                                                                                                              else
                                                                                                                              {
                                                                                                                                  onInternalLoad(new ResourceRequestEventArgs());
                                                                                                                              }
                                                                                                                          };

                    // Without memory loading, the bundle download reports the request's full
                    // progress. With memory loading it is scaled, for example a download at 0.75
                    // is reported as 0.5.
                    var bundleDowlnloadProgressAction = currentResourceRequest.OnInternalStep;
                    if (currentResourceRequest.LoadToMemory)
                    {
                        bundleDowlnloadProgressAction = (progress) =>
                                                        {
                                                            currentResourceRequest.OnInternalStep(progress*2/3);
                                                        };
                    }

                    currentResourceRequest.RequestStatus = RequestStatus.Loading;
                    // Distinct keeps a bundle shared by several missing assets from being
                    // requested twice. In the a,b→X and c→Y example, the list is [X, Y].
                    _bundleLoader.LoadBundles(bundlesForLoad.Values.Distinct().ToList(), bundleDowlnloadProgressAction, callBackBundleLoadingCompleted, currentResourceRequest.LoadToMemory);
                }
            }
            catch(Exception ex)
            {
               onInternalLoad(new ResourceRequestEventArgs(ex));
            }
        }

        /// <summary>
        /// Loads one bundle named directly by its manifest key, optionally into memory. The
        /// completion carries the first bundle object returned, or null if none was returned.
        /// </summary>
        private void LoadBundle(BundleLoadRequest currentResourceRequest)
        {
            Action<ResourceRequestEventArgs> onInternalLoad = (args) =>
                                                              {
                                                                  currentResourceRequest.IsDone = true;
                                                                  currentResourceRequest.OnInternalStep(1);
                                                                  currentResourceRequest.OnInternalLoad(args);
                                                              };

            Action<ObjectLoadedEventArgs<Dictionary<BundleInfo, AssetBundle>>> callBackBundleLoadingCompleted
                = (response) =>
                      {
                          if (!response.Success)
                          {
                              onInternalLoad(new ResourceRequestEventArgs(response.Error));
                              return;
                          }
                          // The request holds one bundle, so the first value of the result
                          // dictionary is that bundle's AssetBundle.
                          onInternalLoad(new ResourceRequestEventArgs(response.Object.Values.FirstOrDefault()));
                      };

            try
            {
                // A lookup failure on the key is caught below and completes the request with that
                // exception.
                var bundleInfo = Manifest.BundleInfos[currentResourceRequest.Key];
                var bundlesForLoad = new List<BundleInfo>(1);
                bundlesForLoad.Add(bundleInfo);
                currentResourceRequest.RequestStatus = RequestStatus.Loading;
                _bundleLoader.LoadBundles(
                     bundlesForLoad
                    , currentResourceRequest.OnInternalStep
                    , callBackBundleLoadingCompleted
                    , currentResourceRequest.LoadToMemory);
            }
            catch (Exception e)
            {
                onInternalLoad(new ResourceRequestEventArgs(e));
            }


        }

        /// <summary>
        /// Collects each bundle that holds one of the dropped assets and has no asset still in use,
        /// then unloads those bundles. Names that are not manifest assets, such as local asset
        /// paths, are skipped.
        /// </summary>
        private void UnloadUnusedBundles(List<string> unloadedAssets)
        {
            var processedBundles = new HashSet<string>();
            for (int index = 0, count = unloadedAssets.Count; index < count; index++)
            {
                var assetName = unloadedAssets[index];
                if(!Manifest.AssetInfos.ContainsKey(assetName))
                    continue;
                var bundleInfo = Manifest.GetBundleByAssetName(assetName);
                var assetInBundle = bundleInfo.AssetInfos;
                // A bundle is checked only until it is marked for unloading. Further dropped
                // assets from the same bundle skip the in-use scan, because the HashSet already
                // holds its name.
                if (!processedBundles.Contains(bundleInfo.Name) && assetInBundle.All(assetInfoName => !_assetMemoryCache.InUse(assetInfoName)))
                {
                    processedBundles.Add(bundleInfo.Name);
                }
            }
            // Unloading waits until the scan is complete, so each qualifying bundle is unloaded
            // once, however many of its assets were dropped.
            foreach (var processedBundle in processedBundles)
            {
                _bundleLoader.Unload(processedBundle, true);
            }
        }
        #endregion
    }
}
