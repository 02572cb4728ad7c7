/*
 * Fetches external files from a server address and returns them either as a file path or as typed
 * data. DownloadFileToCache is the shared first step. It returns the cached path when the file
 * cache holds the address at the given version; otherwise it downloads the file and records it in
 * the cache once the download resolves. The versioned DownloadData chains that step, a local file
 * read and a DataCreator conversion in AsyncRequestQueues. The overload without a version fetches
 * bytes through IDataProvider and uses no file cache.
 */
using System;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Infrastructure;


namespace GARDETOR.ResourceSystem.Loaders.External
{
    /// <summary>
    /// Загрузчик доп файлов
    /// </summary>
    internal class ExternalResourceLoader
    {
        private readonly IFileProvider _fileProvider;
        private readonly IDataProvider _dataProvider;
        private readonly ILocalFileLoader _localFileLoader;
        private readonly IFileCache _fileCache;
        private readonly DataCreator _dataCreator;

        internal ExternalResourceLoader(
            IFileProvider fileProvider,
            IDataProvider dataProvider,
            ILocalFileLoader localFileLoader,
            IFileCache fileCache,
            DataCreator dataCreator
            )
        {
            _fileProvider = fileProvider;
            _dataProvider = dataProvider;
            _localFileLoader = localFileLoader;
            _fileCache = fileCache;
            _dataCreator = dataCreator;
        }

        
        /// <summary>
        /// Скачивание файла
        /// </summary>
        /// <param name="address">Адрес скачиваемого файла на сервере</param>
        /// <param name="version">Версия скачиваемого файла</param>
        /// <param name="cachePath">Путь к кэшу</param>
        /// <returns>Объект запроса</returns>
        public ExternalResourceRequest<string> DownloadFile(
            string address,
            uint version,
            string cachePath
        )
        {
            var downloadRequest = DownloadFileToCache(address, version, cachePath);
            var externalResourceRequest = new ExternalResourceRequest<string>(
                address,
                downloadRequest,
                version
            );
            return externalResourceRequest;
        }

        /// <summary>
        /// Скачивание ресурса с кэшированием в память
        /// </summary>
        /// <param name="address">Адрес скачиваемого файла на сервере</param>
        /// <param name="version">Версия скачиваемого файла</param>
        /// <param name="cachePath">Путь к кэшу</param>
        /// <returns>Запрос</returns>
        public ExternalResourceRequest<T> DownloadData<T>(
            string address,
            uint version,
            string cachePath
        ) where T : class
        {
            // The cache lookup and, on a miss, the DownloadFile call happen at this point, since
            // DownloadFileToCache is invoked while the queue is being built. Only the later steps
            // are passed as delegates.
            var loadDataRequest = LoadResourceWithUx<T>(address, version, cachePath);
            var externalResourceRequest = new ExternalResourceRequest<T>(
                address,
                loadDataRequest,
                version
            );
            return externalResourceRequest;
        }

        /// <summary>
        /// Скачивание ресурса в память без кэширования
        /// </summary>
        /// <param name="address">Адрес скачиваемого файла на сервере</param>
        /// <returns>Запрос</returns>
        public ExternalResourceRequest<T> DownloadData<T>(string address) where T : class
        {
            var loadDataRequest = LoadResource<T>(address);
            var externalResourceRequest = new ExternalResourceRequest<T>(
                address,
                loadDataRequest,
                1u
            );
            return externalResourceRequest;
        }

        private IAsyncRequest<T> LoadResourceWithUx<T>(string address, uint version, string destination) 
        {
            var compositeRequest = new AsyncRequestQueue<T>();

            compositeRequest.AddRequest(LoadFileToMemory(address, version, destination));
            // ConvertBytes is passed as a method group, so it receives whichever request comes
            // before it in the queue.
            compositeRequest.AddRequest(ConvertBytes<T>);

            return compositeRequest;
        }

        private IAsyncRequest<T> LoadResource<T>(string address)
        {
            var compositeRequest = new AsyncRequestQueue<T>();

            compositeRequest.AddRequest(_dataProvider.DownloadData(address));
            compositeRequest.AddRequest(ConvertBytes<T>);

            return compositeRequest;
        }

        private IAsyncRequest ConvertBytes<T>(IAsyncRequest prevRequest)
        {
            // Data is cast before the failure check. If it is not a byte array, value is null and
            // that null reaches DataCreator.
            var value = prevRequest.Data as byte[];

            if (prevRequest.Failed)
            {
                // A failed earlier step is forwarded with its own error, so the caller sees the
                // download or read error rather than a conversion error.
                return AsyncRequest<T>.GetFailed(prevRequest.Error);
            }

            T data;
            // Exceptions from DataCreator become a failed request instead of escaping the queue.
            try
            {
                data = _dataCreator.Create<T>(value);
            }
            catch (Exception e)
            {
                return AsyncRequest<T>.GetFailed(e);
            }

            return AsyncRequest<T>.GetResolved(data);
        }

        private IAsyncRequest<byte[]> LoadFileToMemory
            (string address, uint version, string destination)
        {
            var compositeRequest = new AsyncRequestQueue<byte[]>();

            compositeRequest.AddRequest(DownloadFileToCache(address, version, destination));
            compositeRequest.AddRequest(delegate(IAsyncRequest prevRequest)
            {
                // The previous step's Data is the file path: either the cached path or the one the
                // download produced.
                var path = prevRequest.Data as string;
                return _localFileLoader.LoadFile(path);
            });

            return compositeRequest;
        }

        private IAsyncRequest<string> DownloadFileToCache(string address, uint version, string cachePath)
        {
            // The cache key is derived from the address alone; the version is passed to TryGet
            // alongside it.
            var resourceKey = _fileCache.FileCacheNameProvider.GetFileCacheKey(address);
            string cachedPath;
            if (_fileCache.TryGet(resourceKey, version, out cachedPath))
            {
                return AsyncRequest<string>.GetResolved(cachedPath);
            }

            Logger.Log(string.Format("File '{0}' not in cache, downloading to '{1}'",
                address, cachePath), Common.Utils.Logger.LogLevel.General);
            var request = _fileProvider.DownloadFile(address, cachePath);
            // The cache entry is added only after the download finishes and resolves. A failed
            // download records nothing, so the next call for that address downloads again.
            request.AddStateChangedHandler(delegate(IAsyncRequest r)
            {
                if (!r.Resolved)
                {
                    return;
                }

                var downloadPath = r.Data as string;
                _fileCache.Add(resourceKey, cachePath, version, downloadPath);
            }, AsyncRequestState.Finished);
            return request;
        }
    }
}
