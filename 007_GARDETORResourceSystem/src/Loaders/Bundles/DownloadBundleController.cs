/*
 * Keeps a local cache of bundle files matched to their expected Ux values and sizes. A bundle
 * counts as cached only when the file cache has an entry for its name and Ux and the file length
 * equals BundleInfo.Size. Misses are registered by bundle name on a producer-consumer queue whose
 * factory is CreateDownloadRequest. That factory checks and reserves cache space, then fetches the
 * file from the source path with the Ux as a query. When the download finishes,
 * HandleDownloadFinished adds a size-matched file to the cache and frees the reservation.
 */
using System;
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.ResourceSystem.BundleLoading;
using GARDETOR.ResourceSystem.Controllers;
using GARDETOR.ResourceSystem.Exceptions;
using GARDETOR.ResourceSystem.Infrastructure;
using GARDETOR.ResourceSystem.Models;
using System.IO;

namespace GARDETOR.ResourceSystem.Loaders.Bundles
{
	public class DownloadBundleController
	{
		private readonly IFileProvider _fileProvider;
		private readonly IFileCache _fileCache;

		private readonly string _bundlesSourcePath;
		private readonly ProducerConsumerController<string> _requestLoadingQueue;
		/// <summary>
		/// Each running download holds a reservation here equal to its bundle's Size.
		/// </summary>
		private readonly IStorageSpaceController _cacheSpaceController;

		public List<string> DownloadingBundles
		{
			get { return _requestLoadingQueue.RequestsPool.GetRunningKeys(); }
		}

		public DownloadBundleController(IFileProvider fileProvider, IFileCache fileCache, IStorageSpaceController spaceController,
			string bundlesSourcePath, int maxRequestsCount)
		{
			_fileProvider = fileProvider;
			_fileCache = fileCache;
			_bundlesSourcePath = bundlesSourcePath;
			_cacheSpaceController = spaceController;

			ConsumerSettings settings = new ConsumerSettings(new ThreadAsyncProcessProvider())
				{MaxRunningRequestsCount = maxRequestsCount, UseDispatcher = true};

			_requestLoadingQueue = new ProducerConsumerController<string>("download_bundles_loader", settings);
		}

		public BundlesListDownloadRequest DownloadBundles(IEnumerable<BundleInfo> bundleInfos)
		{
			if (bundleInfos == null)
			{
				throw new ArgumentNullException("bundleInfos");
			}

			// The first pass only collects and logs misses, so the list request can total their
			// sizes before any download is registered.
			List<BundleInfo> missingBundles = new List<BundleInfo>();

			foreach (BundleInfo bi in bundleInfos)
			{
				string cachePath;

				if (!TryGetBundleFromCache(bi, out cachePath))
				{
					missingBundles.Add(bi);
					string destinationCachePath = GetBundleDestinationCachePath(bi);
					Logger.Log(string.Format("Bundle '{0}' with ux = '{1}' not in cache, downloading to '{2}'",
						bi.Name, bi.Ux, destinationCachePath), Common.Utils.Logger.LogLevel.Info);
				}
			}

			// Built from the misses only, so its byte totals ignore bundles already cached. If
			// everything is cached, it holds no requests.
			BundlesListDownloadRequest listRequest = new BundlesListDownloadRequest(missingBundles);

			foreach (BundleInfo bundleInfo in missingBundles)
			{
				// The cache was just checked, so the per-bundle cache check is skipped.
				IAsyncRequest<string> request = DownloadBundleWithoutCacheCheck(bundleInfo);
				listRequest.AddRequest(request);
			}

			return listRequest;
		}

		public IAsyncRequest<string> DownloadBundle(BundleInfo bundleInfo)
		{
			if (bundleInfo == null)
			{
				throw new ArgumentNullException("bundleInfo");
			}

			string cachePath;
			if (TryGetBundleFromCache(bundleInfo, out cachePath))
			{
				// A cache hit resolves at once with the cached file path.
				return AsyncRequest<string>.GetResolved(cachePath);
			}
			else
			{
				string destinationCachePath = GetBundleDestinationCachePath(bundleInfo);
				Logger.Log(string.Format("Bundle '{0}' with ux = '{1}' not in cache, downloading to '{2}'",
					bundleInfo.Name, bundleInfo.Ux, destinationCachePath), Common.Utils.Logger.LogLevel.Info);

				AsyncRequest<string> asyncRequest = new AsyncRequest<string>();

				// Registered under the bundle name, as in DownloadBundles; the factory creates the
				// actual download.
				_requestLoadingQueue.RegisterRequest(bundleInfo.Name, asyncRequest, () =>
				{
					return this.CreateDownloadRequest(bundleInfo);
				});

				return asyncRequest;
			}
		}

		public bool IsBundleInCache(BundleInfo bundleInfo)
		{
			string _;
			return TryGetBundleFromCache(bundleInfo, out _);
		}

		public bool TryGetBundleFromCache(BundleInfo bundleInfo, out string path)
		{
			if (bundleInfo == null)
			{
				throw new ArgumentNullException("bundleInfo");
			}

			// A cache entry whose file length differs from Size, such as a partial file, counts as
			// a miss.
			return _fileCache.TryGet(bundleInfo.Name, bundleInfo.Ux, out path) && IsBundleSizeMatched(bundleInfo, path);
		}

		private IAsyncRequest<string> DownloadBundleWithoutCacheCheck(BundleInfo bundleInfo)
		{
			if (bundleInfo == null)
			{
				throw new ArgumentNullException("bundleInfo");
			}

			AsyncRequest<string> asyncRequest = new AsyncRequest<string>();

			_requestLoadingQueue.RegisterRequest(bundleInfo.Name, asyncRequest, () =>
			{
				return CreateDownloadRequest(bundleInfo);
			});

			return asyncRequest;
		}

		private static bool IsBundleSizeMatched(BundleInfo bundleInfo, string bundleCachePath)
		{
			// FileInfo.Length throws FileNotFoundException if no file exists at the path.
			FileInfo fileInfo = new FileInfo(bundleCachePath);
			return bundleInfo.Size == fileInfo.Length;
		}

		private IAsyncRequest<string> CreateDownloadRequest(BundleInfo bundleInfo)
		{
			string toCachePath = GetBundleDestinationCachePath(bundleInfo);

			long requiredSpace = bundleInfo.Size;
			long _;
			// Space is checked before the download starts. On a shortfall, a failed request
			// carrying the current free space is returned, and nothing is reserved.
			if (!_cacheSpaceController.CanReserve(requiredSpace, out _))
			{
				return AsyncRequest<string>.GetFailed(new NotEnoughtSpaceException(_, requiredSpace, toCachePath));
			}

			string downloadPath = GetBundleDownloadPath(bundleInfo);

			IAsyncRequest<string> request = _fileProvider.DownloadFile(downloadPath, toCachePath);

			// Space stays reserved while a download runs, and HandleDownloadFinished frees
			// it on success and on failure. A request that finished synchronously gets the
			// handler at once from AddStateChangedHandler.
			_cacheSpaceController.Reserve(requiredSpace);

			request.AddStateChangedHandler((asyncRequest) => this.HandleDownloadFinished(bundleInfo, (IAsyncRequest<string>) asyncRequest), 
				AsyncRequestState.Finished);

			return request;
		}

		private string GetBundleDownloadPath(BundleInfo bundleInfo)
		{
			// Example: source 'bundles', name 'ui' and Ux 7 give 'bundles/ui?ux=7', joined with
			// the platform's directory separator.
			return string.Format("{0}?ux={1}", Path.Combine(_bundlesSourcePath, bundleInfo.Name),  bundleInfo.Ux);
		}

		private void HandleDownloadFinished(BundleInfo bundleInfo, IAsyncRequest<string> downloadBundleRequest)
		{
			string path;
			// A failed download is only logged; the cache is left unchanged.
			if (downloadBundleRequest.Failed)
			{
				Logger.LogError(string.Format("Download bundle from '{0}' has failed. Error: {1}", 
					GetBundleDownloadPath(bundleInfo), downloadBundleRequest.Error));
			}
			else
			{
				path = downloadBundleRequest.TypedData;
				// The downloaded file is measured again, so a file that is too short or too long
				// is not added to the cache.
				if (IsBundleSizeMatched(bundleInfo, path))
				{
					AddBundleToCache(bundleInfo, path);
				}
				else
				{
					Logger.LogError(string.Format(
						"Can't add bundle '{0}' to cache, because bundleSize doesn't match size, specified in Manifest",
						bundleInfo.Name));
				}
			}

			// Runs on every finish, matching the Reserve call in CreateDownloadRequest.
			_cacheSpaceController.Free(bundleInfo.Size);
		}

		private string GetBundleDestinationCachePath(BundleInfo bundleInfo)
		{
			string name = bundleInfo.Name;
			uint ux = bundleInfo.Ux;
			return _fileCache.GetCachePath(name, ux);
		}

		private void AddBundleToCache(BundleInfo bundleInfo, string localPath)
		{
			string name = bundleInfo.Name;
			uint ux = bundleInfo.Ux;
			// The cache path is rebuilt from the name and Ux, then passed along with the path the
			// download returned.
			string cachePath = _fileCache.GetCachePath(name, ux);

			_fileCache.Add(name, cachePath, ux, localPath);
		}
	}
}
