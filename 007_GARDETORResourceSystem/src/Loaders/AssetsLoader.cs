using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Exceptions.Assets;
using GARDETOR.ResourceSystem.Loaders.Bundles;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Класс для загрузки ассетов
    /// </summary>
    internal class AssetsLoader
    {
        /// <summary>
        /// Bundle loading and downloading are delegated here; this class only queues asset requests
        /// and tracks which bundles they hold.
        /// </summary>
        private readonly BundlesLoader _bundlesLoader;
        private readonly AssetMemoryLoader _assetMemoryLoader;
        private readonly BundlesInUseController _bundlesInUse;

        /// <summary>
        /// Requests are keyed by asset name, so the pool's pending and running lists report asset
        /// names.
        /// </summary>
        private readonly ProducerConsumerController<string> _producerConsumer;

        public List<string> PendingAssets
        {
            get { return _producerConsumer.RequestsPool.GetPendingKeys(); }
        }

        public List<string> LoadingAssets
        {
            get { return _producerConsumer.RequestsPool.GetRunningKeys(); }
        }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        /// <param name="bundlesLoader">Бандл лоадер</param>
        /// <param name="maxActiveRequestsCount">Максимальное количество одновременных активных
        /// запросов на загрузку</param>
        public AssetsLoader(
            BundlesLoader bundlesLoader,
            int maxActiveRequestsCount
            )
        {
            _bundlesLoader = bundlesLoader;
            _assetMemoryLoader = new AssetMemoryLoader();
            _bundlesInUse = new BundlesInUseController();

            // The running limit caps how many asset requests execute at once; the rest wait as
            // pending in the pool.
            ConsumerSettings loaderSettings = new ConsumerSettings(new UnityThreadAsyncProcessProvider())
            {
                MaxRunningRequestsCount = maxActiveRequestsCount,
                UseDispatcher = true
            };
            _producerConsumer = new ProducerConsumerController<string>(
                "assets_loader",
                loaderSettings
            );
        }

        /// <summary>
        /// Загрузка ассета
        /// </summary>
        /// <param name="assetInfo">Информация об ассете</param>
        /// <param name="mainBundle">Основной бандл</param>
        /// <param name="bundlesForLoad">Бандлы для загрузки</param>
        /// <typeparam name="T">Тип загружаемого ассета</typeparam>
        /// <returns></returns>
        public AssetRequest<T> LoadAsset<T>(
            AssetInfo assetInfo,
            BundleInfo mainBundle,
            IEnumerable<BundleInfo> bundlesForLoad
            )
        {
            // The false flag is passed through unchanged to the request arguments.
            var requestArgs = new AssetRequestArgs(assetInfo, mainBundle, bundlesForLoad, false);

            var key = assetInfo.Name;
            var request = new AssetRequest<T>(requestArgs);

            // The factory runs only when the pool starts the request, so bundles are marked as
            // used at start time, not at registration.
            _producerConsumer.RegisterRequest(
                key,
                request,
                () =>
                {
                    // The loading request is built before the bundles are marked, so a factory
                    // exception here leaves no bundle marked.
                    var loadingRequest = CreateAssetRequest<T>(requestArgs);
                    MarkBundlesAsUsed(requestArgs);
                    // Unmarking is tied to the Finished state, so a failed request also releases
                    // its bundles.
                    loadingRequest.AddStateChangedHandler(
                        delegate { UnmarkUsedBundles(requestArgs); },
                        AsyncRequestState.Finished
                    );
                    return loadingRequest;
                }
            );

            return request;
        }

        /// <summary>
        /// Проверка, есть ли такой запрос к ассету в очереди
        /// </summary>
        /// <param name="assetName">Название ассета</param>
        /// <returns></returns>
        public bool HasAssetRequest(string assetName)
        {
            return _producerConsumer.RequestsPool.HasWorker(assetName);
        }

        /// <summary>
        /// Определяет, находится-ли бандл в списке используемых
        /// </summary>
        /// <param name="bundleName">Название бандла</param>
        public bool HasBundleInUse(string bundleName)
        {
            return _bundlesInUse.Has(bundleName);
        }

        /// <summary>
        /// Выгрузить все ассеты из памяти
        /// </summary>
        /// <returns></returns>
        public bool UnloadAll()
        {
            // Unloading while any request is pending or running could pull bundles out from under
            // a load, so the call refuses and returns false.
            if (_producerConsumer.RequestsPool.HasPending || _producerConsumer.RequestsPool.HasRunning)
            {
                int loadingCount = _producerConsumer.RequestsPool.RunningCount;
                int pendingCount = _producerConsumer.RequestsPool.PendingCount;

                Logger.Log(
                    String.Format(
                        "Can't unload all assets, while processing asset requests. Loading count: {0}; Pending count: {1}",
                        loadingCount, pendingCount
                    ),
                    Common.Utils.Logger.LogLevel.General
                    );

                return false;
            }

            // This unloads every bundle in memory, not only those loaded by this class.
            _bundlesLoader.UnloadAll();

            return true;
        }

        /// <summary>
        /// Сощдание реквеста для загрузки ассета
        /// </summary>
        /// <param name="args">Параметры</param>
        /// <typeparam name="T">Тип возвращаемого типа</typeparam>
        /// <returns>Объект запроса</returns>
        private AsyncRequestQueue CreateAssetRequest<T>(
            AssetRequestArgs args
            )
        {
            // Two steps run in order: loading the bundles, then taking the asset out of them into
            // memory.
            var compositeRequest = new AsyncRequestQueue(2);

            // Бандл лоадинг
            compositeRequest.AddRequest(
                delegate(IAsyncRequest prevRequest)
                {
                    var bundleLoadingRequest = _bundlesLoader.LoadBundles(args.BundlesForLoad);
                    // One failed bundle fails the whole list, so the memory step never runs
                    // against a partial set.
                    bundleLoadingRequest.FailOnAnyError = true;

                    return bundleLoadingRequest;
                }
            );

            // Репак в память 
            compositeRequest.AddRequest(
                delegate(IAsyncRequest prevRequest)
                {
                    // Data is null when the bundle step produced nothing; that case becomes an
                    // AssetLoadingException naming the asset.
                    var assetBundlesObj = prevRequest.Data;

                    // бандлы так и не загрузились
                    if (assetBundlesObj == null)
                    {
                        return AsyncRequest.GetFailed(
                            new AssetLoadingException(args.AssetInfo.Name,
                                String.Format(
                                    "Bundles not loaded for asset '{0}'", args.AssetInfo.Name
                                )
                            )
                        );
                    }

                    // The cast gives null if Data is not a List of AssetBundle, and that null goes
                    // on to the memory loader.
                    var assetBundles = assetBundlesObj as List<AssetBundle>;

                    return _assetMemoryLoader.LoadAssetToMemory<T>(args, assetBundles);
                }
            );

            return compositeRequest;
        }


        /// <summary>
        /// Отметка бандлов как испзуемых
        /// </summary>
        /// <param name="args">Аргументы, по которым помечать испоользвуемые бандлы</param>
        private void MarkBundlesAsUsed(AssetRequestArgs args)
        {
            // Uses are counted, so a bundle shared by two requests stays marked until the last
            // one using it finishes.
            _bundlesInUse.Add(args.MainBundle.Name);

            foreach (var bundleInfo in args.BundlesForLoad)
            {
                _bundlesInUse.Add(bundleInfo.Name);
            }
        }

        /// <summary>
        /// Устанавливает использованным бандлам статус неиспользуемых
        /// </summary>
        /// <param name="args">Аргументы, по которым устанавливать статус неиспользуемых</param>
        private void UnmarkUsedBundles(AssetRequestArgs args)
        {
            // main bundle
            _bundlesInUse.Remove(args.MainBundle.Name);

            // bundles for load
            foreach (var bundleInfo in args.BundlesForLoad)
            {
                _bundlesInUse.Remove(bundleInfo.Name);
            }
        }
    }
}
