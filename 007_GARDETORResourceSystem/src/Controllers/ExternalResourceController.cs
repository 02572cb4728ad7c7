using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Infrastructure;
using GARDETOR.ResourceSystem.Loaders;
using GARDETOR.ResourceSystem.Loaders.External;
using GARDETOR.ResourceSystem.Schemes;

namespace GARDETOR.ResourceSystem.Controllers
{
    /// <summary>
    ///     Controller for downloading external data.
    /// </summary>
    public class ExternalResourceController
    {
        private readonly IDataProvider _dataProvider;
        private readonly IFileCache _fileCache;
        private ExternalResourceLoader _externalResourceLoader;
        private LocalResourceLoader _localResourceLoader;
        
        /// <summary>
        ///     DataCreator is used for data casting while downloading to requested type
        /// </summary>
        public DataCreator DataCreator { get; }

        /// <summary>
        ///     .ctor
        /// </summary>
        /// <param name="fileProvider">IFileProvider implementation instance</param>
        /// <param name="dataProvider">IDataProvider implementation instance</param>
        /// <param name="fileCache">IFileCache implementation instance</param>
        /// <param name="localFileLoader">ILocalFileLoader implementation instance</param>
        public ExternalResourceController(IFileProvider fileProvider, IDataProvider dataProvider, IFileCache fileCache, ILocalFileLoader localFileLoader)
        {
            // All four dependencies are checked up front, so the loaders built below never receive
            // null.
            if (fileProvider == null)
                throw new ArgumentNullException("fileProvider");
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");
            if (fileCache == null)
                throw new ArgumentNullException("fileCache");
            if (localFileLoader == null)
                throw new ArgumentNullException("localFileLoader");

            _dataProvider = dataProvider;
            _fileCache = fileCache;
            // One DataCreator is shared with the external loader, so creators added through this
            // property also apply to downloads made by that loader.
            DataCreator = new DataCreator();

            _localResourceLoader = new LocalResourceLoader();
            _externalResourceLoader = new ExternalResourceLoader(fileProvider, dataProvider, localFileLoader, fileCache, DataCreator);
        }

        /// <summary>
        ///     Download data of file version 1.
        /// 
        ///     This method uses low level API - IDataProvider and it will download data not using 
        ///     FileCache info(versions, downloading from cd)
        /// </summary>
        /// <param name="address">Resource address</param>
        /// <returns>Request with a result of downloaded data</returns>
        public ExternalResourceRequest<byte[]> DownloadData(string address)
        {
            // Goes straight to the data provider, so no version or cache path is used and nothing
            // is saved to the file cache.
            var requestData = _dataProvider.DownloadData(address);
            return new ExternalResourceRequest<byte[]>(address, requestData);
        }

        /// <summary>
        ///     Download file and save to file cache
        /// 
        ///     This method uses FileCache info:
        ///     file version, cached file path and downloading logic
        /// </summary>
        /// <param name="address">Resource address</param>
        /// <returns>Request with a result of downloaded data</returns>
        public ExternalResourceRequest<string> DownloadFile(string address)
        {
            // The version comes from the name provider, so repeated calls for the same address
            // resolve to the same cache entry.
            var version = _fileCache.FileCacheNameProvider.GetUx(address);
            return DownloadFile(address, version);
        }


        /// <summary>
        ///  Batch download of files and saving to file cache
        /// 
        ///     This method uses FileCache info:
        ///     file version, cached file path and downloading logic
        /// </summary>
        /// <param name="paths">List of resource addresses</param>
        /// <returns>Request list with the results of downloaded files</returns>
        public AsyncRequestList<ExternalResourceRequest<string>> DownloadFile(List<string> paths)
        {
            // The list is sized to the number of paths; one request is added per path, in order.
            var requestList = new AsyncRequestList<ExternalResourceRequest<string>>(paths.Count);

            for (var i = 0; i < paths.Count; i++)
            {
                var request = DownloadFile(paths[i]);
                requestList.AddRequest(request);
            }

            return requestList;
        }

        /// <summary>
        ///     Download of the specified file version and save to file cache
        /// 
        ///     This method uses IFileCache implementation for getting information about
        ///     current file version and it's local path
        /// </summary>
        /// <param name="address">Resource address</param>
        /// <param name="version">File version</param>
        /// <returns>Request with a result of downloaded data</returns>
        public ExternalResourceRequest<string> DownloadFile(string address, uint version)
        {
            var fileName = _fileCache.FileCacheNameProvider.GetFileCacheKey(address);
            // The cache path is built from the version parameter, which is also passed to the
            // loader.
            var filePath = _fileCache.GetCachePath(fileName, version);
            return _externalResourceLoader.DownloadFile(address, version, filePath);
        }

        /// <summary>
        ///     Download data using specified address and return deserialized(using default serializer) object inside callback
        /// </summary>
        /// <typeparam name="T">Type of target deserialized object</typeparam>
        /// <param name="address">Resource address</param>
        /// <returns>Request with a deserialized result of downloaded data</returns>
        public ExternalResourceRequest<T> DownloadData<T>(string address) where T : class
        {
           var type = typeof(T);

            // Without a creator registered for T, the method throws right away instead of
            // returning a failed request.
            if (!DataCreator.HasCreator(type))
            {
                throw new InvalidOperationException(string.Format("Builder bind for {0} doesn't exist", type));
            }

            var version = _fileCache.FileCacheNameProvider.GetUx(address);
            return DownloadData<T>(address, version);
        }

        /// <summary>
        ///     Downloading file data using target version. 
        ///     If version is not equal to 1 - file will be saved to application file cache
        /// </summary>
        /// <typeparam name="T">Type of target deserialized object</typeparam>
        /// <param name="address">Resource address</param>
        /// <param name="version">File version</param>
        /// <returns>Request with a deserialized result of downloaded data</returns>
        public ExternalResourceRequest<T> DownloadData<T>(string address, uint version) where T : class
        {
           // Version 1 bypasses the file cache entirely and downloads without a local path.
           if (version == 1u)
           {
               return _externalResourceLoader.DownloadData<T>(address);
           }

           var fileName = _fileCache.FileCacheNameProvider.GetFileCacheKey(address);
           // As in DownloadFile, the path uses the requested version, which is also passed to the
           // loader.
           var filePath = _fileCache.GetCachePath(fileName, version);

           return _externalResourceLoader.DownloadData<T>(address, version, filePath);
        }

        /// <summary>
        ///     Batch downloading data using target version if version is not equal 1 -
        ///     result files will be saved to application file cache
        /// </summary>
        /// <typeparam name="T">Type of target deserialized object</typeparam>
        /// <param name="paths">List of resource addresses</param>
        /// <returns>Request with a deserialized result of downloaded data</returns>
        public AsyncRequestList<ExternalResourceRequest<T>> DownloadData<T>(List<string> paths) where T : class
        {
            var requestList = new AsyncRequestList<ExternalResourceRequest<T>>(paths.Count);

            for (var i = 0; i < paths.Count; i++)
            {
                // Each path goes through the overload that checks for a creator, so a missing
                // creator for T throws before the list is returned.
                var request = DownloadData<T>(paths[i]);
                requestList.AddRequest(request);
            }

            return requestList;
        }

        #region In editor methods
        /// <summary>
        ///     Loads data from local source(resources, editor database)
        /// </summary>
        /// <typeparam name="T">Result data type(FileData, Texture2D..)</typeparam>
        /// <param name="assetPath">Path of asset to download</param>
        /// <returns>Request with a deserialized result of downloaded data</returns>
        public ExternalResourceRequestBase<T> LoadLocal<T>(string assetPath) where T : class
        {
            // The URI scheme picks the local source. Schemes that are not mapped throw
            // ArgumentOutOfRangeException, as do paths that fail to parse.
            var loadType = GetLocalResourceTypeByScheme(AssetUri.Parse(assetPath).Scheme);
            return new LocalResourceRequest<T>(PathWithoutScheme(assetPath), loadType, _localResourceLoader);
        }

        /// <summary>
        ///      Loads data from local source(resources, editor database)
        /// </summary>
        /// <typeparam name="T">Result data type(FileData, Texture2D..)</typeparam>
        /// <param name="assetPaths">Paths of assets to download</param>
        /// <returns>Request with a list of requests with deserialized results of downloaded data</returns>
        public AsyncRequestList<ExternalResourceRequestBase<T>> LoadLocal<T>(List<string> assetPaths) where T : class
        {
            var requestList = new AsyncRequestList<ExternalResourceRequestBase<T>>(assetPaths.Count);

            for (var i = 0; i < assetPaths.Count; i++)
            {
                // Each path is parsed on its own, so one list can mix embedded, streaming and
                // editor database sources.
                var scheme = AssetUri.Parse(assetPaths[i]).Scheme;
                var loadType = GetLocalResourceTypeByScheme(scheme);
                var request = new LocalResourceRequest<T>(PathWithoutScheme(assetPaths[i]), loadType, _localResourceLoader);
                requestList.AddRequest(request);
            }

            return requestList;
        }
        #endregion

        #region Private Methods

        /// <summary>
        ///     The path the local source knows: "resources://ui/icon" gives "ui/icon"
        /// </summary>
        private static string PathWithoutScheme(string assetPath)
        {
            return assetPath.Substring(assetPath.IndexOf(Uri.SchemeDelimiter, StringComparison.Ordinal) + Uri.SchemeDelimiter.Length);
        }

        /// <summary>
        ///     Returns LocalResourceType by the passed scheme
        /// </summary>
        /// <param name="scheme">Url scheme</param>
        /// <returns>LocalResourceType</returns>
        private static LocalResourceType GetLocalResourceTypeByScheme(AssetUriScheme scheme)
        {
            switch (scheme)
            {
                case AssetUriScheme.EmbeddedResources:
                    return LocalResourceType.EmbeddedResource;
                case AssetUriScheme.AssetStreamResources:
                    return LocalResourceType.StreamingAssetResource;
                case AssetUriScheme.EditorAseetDatabaseResource:
                    return LocalResourceType.EditorAssetDatabase;
                // Any scheme outside the three local sources, such as a remote one, is rejected
                // here.
                default:
                    throw new ArgumentOutOfRangeException("scheme", scheme, null);
            }
        }
        #endregion
    }
}
