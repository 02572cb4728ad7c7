/*
 * Loads asset bundles into memory, downloading them first when needed. LoadBundle registers one
 * request per bundle name with a producer-consumer controller. The factory delegate passed with it
 * builds, through CreateLoadBundleRequest, a two-step queue: a download through
 * DownloadBundleController, then a load from the cache through BundleMemoryLoader. LoadBundles
 * groups these per-bundle requests into one list request. LoadBundlesToMemory bypasses both the
 * queue and the download and reads only from the cache. Memory state and unloading are left to
 * BundleMemoryLoader.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.BundleLoading;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.Loaders.Bundles
{
    /// <summary>
    /// Класс управления загрузкой бандлов
    /// </summary>
    internal class BundlesLoader
    {
        private DownloadBundleController _downloadBundleCtrl;
        private BundleMemoryLoader _bundleMemoryLoader;

        /// <summary>
        /// Keys are bundle names; PendingBundles and LoadingBundles read the pending and running
        /// keys of this controller's pool.
        /// </summary>
        private readonly ProducerConsumerController<string> _requestLoadingQueue;

        public int BundlesInMemoryCount
        {
            get { return _bundleMemoryLoader.BundlesInMemoryCount; }
        }

        /// <summary>
        /// Бандлы, загруженные в память
        /// </summary>
        public List<string> BundlesInMemory
        {
            get { return _bundleMemoryLoader.BundlesInMemory; }
        }

        public List<string> PendingBundles
        {
            get { return _requestLoadingQueue.RequestsPool.GetPendingKeys(); }
        }

        public List<string> LoadingBundles
        {
            get { return _requestLoadingQueue.RequestsPool.GetRunningKeys(); }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="downloadBundleController">Контроллер скачивания бандлов</param>
        /// <param name="bundleMemoryLoader">Лоадер бандлов в память</param>
        /// <param name="maxBundlesRequestsCount">Максимальное количество </param>
        public BundlesLoader(
            DownloadBundleController downloadBundleController,
            BundleMemoryLoader bundleMemoryLoader,
            int maxBundlesRequestsCount)
        {
            // The asset and scene loaders in this namespace set UseDispatcher to true, but this
            // queue leaves it off. MaxRunningRequestsCount caps how many bundle requests the
            // controller runs at once.
            ConsumerSettings loaderSettings = new ConsumerSettings(new UnityThreadAsyncProcessProvider())
            {
                MaxRunningRequestsCount = maxBundlesRequestsCount,
                UseDispatcher = false
            };

            _requestLoadingQueue = new ProducerConsumerController<string>(
                "bundles_loader",
                loaderSettings
            );

            _downloadBundleCtrl = downloadBundleController;
            _bundleMemoryLoader = bundleMemoryLoader;
        }

        /// <summary>
        /// Проверка, находится-ли бандл в памяти
        /// </summary>
        /// <param name="bundleInfo">Информация о бндле</param>
        /// <returns>True/False</returns>
        public bool IsBundleInMemory(BundleInfo bundleInfo)
        {
            return _bundleMemoryLoader.IsBundleInMemory(bundleInfo.Name);
        }

        /// <summary>
        /// Проверяет, находится ли бандл в кэше
        /// </summary>
        /// <param name="bundleInfo">Информация о бндле</param>
        /// <returns>True/False</returns>
        public bool IsBundleInCache(BundleInfo bundleInfo)
        {
            return _downloadBundleCtrl.IsBundleInCache(bundleInfo);
        }

        /// <summary>
        /// Загрузить бандлы в память
        /// </summary>
        /// <param name="bundleInfos">Информация о бандлах</param>
        /// <returns>Список запросов</returns>
        public AsyncRequestList<BundleRequest, UnityEngine.AssetBundle> LoadBundles(
            IEnumerable<BundleInfo> bundleInfos)
        {
            // FailOnAnyError makes one failed bundle fail the whole list; AssetsLoader sets it
            // again on the list it gets back. An empty bundleInfos yields a list with no requests
            // added.
            var loadingRequest =
                new AsyncRequestList<BundleRequest, UnityEngine.AssetBundle>(0)
                {
                    FailOnAnyError = true
                };
            // Each bundle goes through LoadBundle on its own, so it is registered in the queue
            // under its own name.
            foreach (var bundleInfo in bundleInfos)
            {
                var loadRequest = LoadBundle(bundleInfo);
                loadingRequest.AddRequest(loadRequest);
            }
            return loadingRequest;
        }

        public BundleRequest LoadBundle(BundleInfo bundleInfo)
        {
            BundleRequest request = new BundleRequest(bundleInfo, true);

            // A delegate is passed instead of a built request, so CreateLoadBundleRequest runs
            // only when the controller invokes it. The BundleRequest handed back to the caller is
            // created right here.
            _requestLoadingQueue.RegisterRequest(
                bundleInfo.Name,
                request,
                delegate { return CreateLoadBundleRequest(bundleInfo); }
            );

            return request;
        }

        /// <summary>
        /// Скачать список бандлов
        /// </summary>
        /// <param name="bundleInfos">Информация о бандлах</param>
        public BundlesListDownloadRequest DownloadBundles(IEnumerable<BundleInfo> bundleInfos)
        {
            return _downloadBundleCtrl.DownloadBundles(bundleInfos);
        }

        /// <summary>
        /// Скачать бандл и поместить в кэш
        /// </summary>
        /// <param name="bundleInfo">Информация о бандле</param>
        public IAsyncRequest<string> DownloadBundle(BundleInfo bundleInfo)
        {
            return _downloadBundleCtrl.DownloadBundle(bundleInfo);
        }

        /// <summary>
        /// Загрузть бандлы в память
        /// </summary>
        /// <param name="bundleInfos">Информация о бандлах</param>
        /// <returns>Список запросов</returns>
        public BundlesListLoadToMemoryRequest LoadBundlesToMemory(IEnumerable<BundleInfo> bundleInfos)
        {
            // Unlike LoadBundles, no queue or download is involved. Each bundle must already be in
            // the cache; otherwise its element is the failed request returned by
            // LoadBundleToMemory.
            var loadingRequest = new BundlesListLoadToMemoryRequest(bundleInfos);
            foreach (var bundleInfo in bundleInfos)
            {
                var loadRequest = LoadBundleToMemory(bundleInfo);
                loadingRequest.AddRequest(loadRequest);
            }
            return loadingRequest;
        }

        /// <summary>
        /// Загрузить бандл в память 
        /// </summary>
        /// <param name="bundleInfo">Информация о бандле</param>
        /// <returns>Реквест</returns>
        public IAsyncRequest<UnityEngine.AssetBundle> LoadBundleToMemory(BundleInfo bundleInfo)
        {
            string localPath;

            // A cache miss is reported by returning a failed request carrying
            // BundleInfoNotFoundException, not by throwing, so callers see it through the request
            // state.
            if (_downloadBundleCtrl.TryGetBundleFromCache(bundleInfo, out localPath))
            {
                return _bundleMemoryLoader.LoadBundleToMemory(bundleInfo, localPath);
            }

            return AsyncRequest<UnityEngine.AssetBundle>.GetFailed(
                new BundleInfoNotFoundException(
                    string.Format(
                        "Bundle {0} not found in cache",
                        bundleInfo.Name
                     )
                 )
            );
        }

        /// <summary>
        /// Выгружает бандл из памяти
        /// </summary>
        /// <param name="bundleName">Название бандла</param>
        /// <param name="unloadAllLoadedObjects"></param>
        /// <returns></returns>
        public bool UnloadBundle(string bundleName, bool unloadAllLoadedObjects = true)
        {
            return _bundleMemoryLoader.UnloadBundle(bundleName, unloadAllLoadedObjects);
        }

        /// <summary>
        /// Выгружает все бандлы из памяти
        /// </summary>
        public void UnloadAll()
        {
            // Every name currently in memory is unloaded, with unloadAllLoadedObjects left at
            // true. No check for pending or running loads is made here; AssetsLoader.UnloadAll
            // makes that check before calling this.
            BundlesInMemory.ForEach(
                delegate(string key)
                {
                    UnloadBundle(key);
                });
        }

        /// <summary>
        /// Создает реквест для загрузки бандла
        /// </summary>
        /// <param name="bundleInfo">Информация о бандле</param>
        private IAsyncRequest CreateLoadBundleRequest(BundleInfo bundleInfo)
        {
            var compositeRequest = new AsyncRequestQueue<UnityEngine.AssetBundle>();

            // Step one fetches the bundle into the cache; DownloadBundle's summary says it puts
            // the bundle there.
            compositeRequest.AddRequest(
                delegate(IAsyncRequest prevRequest)
                {
                    return DownloadBundle(bundleInfo);
                }
            );

            // Step two ignores prevRequest and looks the bundle up in the cache again, so it
            // relies on step one having added it. On a miss this step yields the failed
            // BundleInfoNotFoundException request.
            compositeRequest.AddRequest(
                delegate(IAsyncRequest prevRequest)
                {
                    return LoadBundleToMemory(bundleInfo);
                }
            );

            return compositeRequest;
        }
    }
}
