/*
 * Loads a set of asset bundles in two stages. Each bundle file is downloaded into the file cache
 * unless it is already there; then, if loadToMemory is set, it is loaded from that cache into
 * memory and kept by name. Concurrent requests for one bundle name share a single download through
 * _downloadQueue and a single memory load through _cacheQueue, and each entry collects every
 * waiting callback. Per-bundle progress is averaged into one figure, and the result callback fires
 * once every bundle has reported. LoadData applies the same download-then-read path to raw bytes
 * at a URL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PrideRen.ResourceSystem.Exceptions;
using UnityEngine;

namespace PrideRen.ResourceSystem
{
    internal class BundleLoader
    {
        /// <summary>
        /// Bytes promised to downloads still in flight; subtracted from the free space measured at
        /// the start of LoadBundles, so space for running downloads is counted before another
        /// starts.
        /// </summary>
        private long _reservedSpace;
        /// <summary>
        /// Bundles loaded into memory, keyed by bundle name; only LoadBundles with loadToMemory
        /// adds to it.
        /// </summary>
        private readonly Dictionary<string, AssetBundle> _bundlesInMemory = new Dictionary<string, AssetBundle>();
        /// <summary>
        /// Memory loads in progress, keyed by bundle name; an entry is removed right after its
        /// Complete call.
        /// </summary>
        private readonly Dictionary<string, LoadingInfo<ObjectLoadedEventArgs<AssetBundle>>> _cacheQueue = new Dictionary<string, LoadingInfo<ObjectLoadedEventArgs<AssetBundle>>>();
        /// <summary>
        /// Downloads in progress, keyed by bundle name; an entry is removed right after its
        /// Complete call.
        /// </summary>
        private readonly Dictionary<string, LoadingInfo<RemoteLoadingEventArgs>> _downloadQueue = new Dictionary<string, LoadingInfo<RemoteLoadingEventArgs>>();

        public BundleLoader(IRemoteFileLoader fileLoader, IFileCache fileCache)
        {
            RemotefileProvider = fileLoader;
            FileCache = fileCache;
        }

        public IRemoteFileLoader RemotefileProvider { get; private set; }
        public IFileCache FileCache { get; private set; }

        public void LoadBundles(List<BundleInfo> bundlesInfo, Action<float> progressCallback,
            Action<ObjectLoadedEventArgs<Dictionary<BundleInfo, AssetBundle>>> resultCallback, bool loadToMemory = true)
        {
            // These locals are captured by the closures for this call only: results fills as
            // bundles finish, bundlesProgress holds one fraction per list index, and
            // availableSpace is read once, so it does not reflect files written during the call.
            var results = new Dictionary<BundleInfo, AssetBundle>(bundlesInfo.Count);
            var failedLoadsErrorStringBuilder = new StringBuilder();
            var bundlesProgress = new float[bundlesInfo.Count];
            var availableSpace = FileCache.GetAvailableSpace();

            // progressCallback is invoked with no null check; the figure is the mean over all
            // bundles, so with 2 bundles at 1 and 0.3 it reports 1.3 / 2 = 0.65.
            Action<int, float> onBundleProgress = (index, progress) =>
            {
                bundlesProgress[index] = progress;
                var totalProgress = 0f;
                for (int i = 0, length = bundlesProgress.Length; i < length; i++)
                {
                    totalProgress += bundlesProgress[i];
                }
                progressCallback(totalProgress / bundlesInfo.Count);
            };

            Action checkAllRequestsDone = () =>
            {
                // Acts only on the last bundle; any failure turns the whole result into one
                // exception whose message lists each failure's message on its own line, and no
                // bundles are returned.
                if (results.Count != bundlesInfo.Count)
                    return;

                string loadErrorString = failedLoadsErrorStringBuilder.ToString();
                resultCallback(string.IsNullOrEmpty(loadErrorString)
                    ? new ObjectLoadedEventArgs<Dictionary<BundleInfo, AssetBundle>>(results)
                    : new ObjectLoadedEventArgs<Dictionary<BundleInfo, AssetBundle>>(new Exception(loadErrorString)));
            };

            Action<int, ObjectLoadedEventArgs<AssetBundle>> onBundleLoaded = (index, loadArgs) =>
            {
                onBundleProgress(index, 1f);
                if(!loadArgs.Success)
                    failedLoadsErrorStringBuilder.AppendLine(loadArgs.Error.Message);

                // Locking results makes each add-and-check one step when bundles finish on
                // different threads.
                lock (results)
                {
                    results.Add(bundlesInfo[index], loadArgs.Object);
                    checkAllRequestsDone();
                }
            };

            Action<int, RemoteLoadingEventArgs> onBundleDownloaded = (index, args) =>
            {
                var bundleInfo = bundlesInfo[index];
                if (args.Success && loadToMemory)
                {
                    Action<ObjectLoadedEventArgs<AssetBundle>> onLoadCall = onLoadArgs => onBundleLoaded(index, onLoadArgs);
                    lock (_cacheQueue)
                    {
                        // The memory check, the pending check and the completion handler share the
                        // _cacheQueue lock, so a request finds the bundle in memory, joins a
                        // pending load, or starts a new one.
                        if (Contains(bundleInfo.Name))
                        {
                            var assetBundle = _bundlesInMemory[bundleInfo.Name];
                            var objectLoadedEventArgs = new ObjectLoadedEventArgs<AssetBundle>(assetBundle);
                            onBundleLoaded(index, objectLoadedEventArgs);
                            return;
                        }

                        if (_cacheQueue.ContainsKey(bundleInfo.Name))
                        {
                            _cacheQueue[bundleInfo.Name].OnLoaded.Add(onLoadCall);
                            return;
                        }

                        _cacheQueue.Add(bundleInfo.Name, new LoadingInfo<ObjectLoadedEventArgs<AssetBundle>>(onLoadCall));
                    }
                    // The memory stage fills the second half of this bundle's progress: a
                    // cache-load progress of 0.4 reports 0.5 + 0.2 = 0.7.
                    FileCache.LoadBundle(bundleInfo, progress =>
                        {
                            onBundleProgress(index, 0.5f + (progress/2f));
                        },
                        eventArgs =>
                        {
                            var bundle = eventArgs.Object;
                            lock (_cacheQueue)
                            {
                                // A bundle already in memory under this name is kept, and every
                                // waiting caller receives this load's eventArgs.
                                if (!_bundlesInMemory.ContainsKey(bundleInfo.Name) && eventArgs.Success)
                                {
                                    _bundlesInMemory.Add(bundleInfo.Name, bundle);
                                }
                                _cacheQueue[bundleInfo.Name].Complete(eventArgs);
                                _cacheQueue.Remove(bundleInfo.Name);
                            }
                        });
                    return;
                }
                // With loadToMemory off, or after a failed download, the memory stage is skipped:
                // success yields a null bundle and failure carries the download error.
                var loadResult = args.Success
                    ? new ObjectLoadedEventArgs<AssetBundle>((AssetBundle)null)
                    : new ObjectLoadedEventArgs<AssetBundle>(args.Error);
                onBundleLoaded(index, loadResult);
            };

            for (var i = 0; i < bundlesInfo.Count; i++)
            {
                var index = i;
                var bundleInfo = bundlesInfo[i];
                lock (_downloadQueue)
                {
                    // A bundle already in the file cache skips the download and goes straight to
                    // the memory stage with an error-free result and an empty local path.
                    if (FileCache.Contains(bundleInfo))
                    {
                        onBundleDownloaded(index, new RemoteLoadingEventArgs("", null));
                        continue;
                    }
                    Action<RemoteLoadingEventArgs> callback = args => onBundleDownloaded(index, args);
                    // If another request is already downloading this name, only the callback is
                    // added.
                    if (_downloadQueue.ContainsKey(bundleInfo.Name))
                    {
                        _downloadQueue[bundleInfo.Name].OnLoaded.Add(callback);
                        continue;
                    }
                    _downloadQueue.Add(bundleInfo.Name, new LoadingInfo<RemoteLoadingEventArgs>(callback));
                }

                var localFilePath = FileCache.FileCacheNameProvider.GetFileCachePath(bundleInfo);
                // With 100 free, 30 reserved and a bundle of 80, 70 < 80 fails the bundle, and
                // every callback already waiting on it, with NotEnoughtSpaceException and no
                // download.
                if ((availableSpace - _reservedSpace) < bundleInfo.Size)
                {
                    lock (_downloadQueue)
                    {
                        _downloadQueue[bundleInfo.Name].Complete(new RemoteLoadingEventArgs(localFilePath,
                            new NotEnoughtSpaceException(availableSpace - _reservedSpace, bundleInfo.Size, localFilePath)));
                        _downloadQueue.Remove(bundleInfo.Name);
                    }
                    continue;
                }
                // The size stays reserved until the download's response arrives, whether or not it
                // succeeded.
                _reservedSpace += bundleInfo.Size;
                RemotefileProvider.LoadFile(bundleInfo.Uri, localFilePath,
                    progress =>
                    {
                        // When the bundle will also be loaded into memory, the download fills only
                        // the first half of its progress.
                        onBundleProgress(index, progress/(loadToMemory ? 2 : 1));
                    },
                    response =>
                    {
                        _reservedSpace -= bundleInfo.Size;

                        if (response.Success)
                        {
                            // Only successful downloads are registered in the file cache.
                            FileCache.Add(bundleInfo, response.LocalPath);
                        }
                        lock (_downloadQueue)
                        {
                            _downloadQueue[bundleInfo.Name].Complete(response);
                            _downloadQueue.Remove(bundleInfo.Name);
                        }
                    });
            }

            // An empty list still gets its result callback, with an empty dictionary.
            if (bundlesInfo.Count == 0)
                checkAllRequestsDone();
        }

        /// <summary>
        /// A cached URL is read directly with the cache's own progress. Otherwise the download
        /// covers 0 to 0.5 and the read 0.5 to 1, so a read at 0.6 reports 0.8. A failed download
        /// goes to callback without touching the cache.
        /// </summary>
        public void LoadData(string url, Action<float> progress, Action<ObjectLoadedEventArgs<byte[]>> callback)
        {
            if (FileCache.Contains(url))
            {
                FileCache.LoadData(url, progress, callback);
                return;
            }

            var filePath = FileCache.FileCacheNameProvider.GetFileCachePath(url);
            RemotefileProvider.LoadFile(url, filePath, (halfProgress => progress(halfProgress / 2f)),
                args =>
                {
                    if (!args.Success)
                    {
                        callback(new ObjectLoadedEventArgs<byte[]>(args.Error));
                        return;
                    }

                    FileCache.Add(url, args.LocalPath);

                    FileCache.LoadData(url, (halfProgress => progress(0.5f + (halfProgress / 2f))), callback);
                });
        }

        public bool Contains(string key)
        {
            return _bundlesInMemory.ContainsKey(key);
        }

        /// <summary>
        /// Returns false for a name not in memory; otherwise it unloads the bundle, and with
        /// unloadAllLoadedObjects the objects loaded from it too, then forgets the name.
        /// </summary>
        public bool Unload(string key, bool unloadAllLoadedObjects = true)
        {
            if (!Contains(key))
            {
                return false;
            }
            _bundlesInMemory[key].Unload(unloadAllLoadedObjects);
            _bundlesInMemory.Remove(key);

            return true;
        }

        public void UnloadAll()
        {
            // The keys are copied first because Unload removes entries from the dictionary being
            // walked.
            _bundlesInMemory.Keys.ToList().ForEach(key => Unload(key, true));
        }
    }
}
