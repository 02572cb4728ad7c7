/*
 * Two file-based asset stores share one loading pattern. A path is resolved under a cache folder,
 * the bytes are read in a background task, and parsing and SetAsset are then posted through
 * Dispatcher.Current.PostTask, so the returned handle is filled in later.
 * ResourceManagerAssetsStorage looks only under FileCache.Folder. StandaloneAssetsStorage first
 * rewrites query-style paths into file names and writes downloaded data into the cache folder. On
 * a miss it falls back to a precache folder under the streaming assets path, where file names gain
 * a .bytes suffix unless they contain .mp3.
 */
using UnityEngine;

using System;
using System.IO;

using System.Collections;
using System.Collections.Generic;


using PrideRen.Infrastructure;
using PrideRen.FileSystem;
using PrideRen.Threading;
using PrideRen.FancyAmf;
using PrideRen.Runtime.Caching;

using PrideRen.Assets;

using Log = System.Log;
using Exceptions = System.Exceptions;

namespace PrideRen.Managers
{
    /// <summary>
    /// Assets storage on top of the file cache folder.
    /// </summary>
    public class ResourceManagerAssetsStorage : IAssetStorage
    {
        /// <summary>
        /// The asset parser.
        /// Responsible for parsing raw data into unity typed assets
        /// </summary>
        IAssetParser assetParser_;

        public ResourceManagerAssetsStorage (IAssetParser assetParser)
        {
            assetParser_ = assetParser;
        }

        public string Put(string path, byte[] data) {
            // Leading slashes are trimmed because Path.Combine returns the second argument alone
            // when that argument is rooted.
            return Path.Combine (FileCache.Folder, path.TrimStart ('/'));
        }

        public IAssetHandle<T> Get<T> (string path) where T : UnityEngine.Object {
            var fullPath = Path.Combine (FileCache.Folder, path.TrimStart ('/'));

            if (File.Exists (fullPath)) {

                // The handle is returned empty and receives its asset once both posted tasks have
                // run.
                var handle = new AssetHandle<T> ();
                Dispatcher.Current.PostBackgroundTask (() => {
                    var bytes = File.ReadAllBytes(fullPath);

                    Dispatcher.Current.PostTask (() => {
                        // Parsing runs in the PostTask step, not in the background read, and
                        // throws ArgumentException for a type with no registered parser.
                        var asset = assetParser_.Parse<T>(bytes, fullPath);
                        handle.SetAsset (asset);
                    });
                });

                return handle;
            }

            // A missing file yields null rather than a handle.
            return null;
        }

        public bool IsCached (string path) {
            var fullPath = Path.Combine (FileCache.Folder, path.TrimStart ('/'));

            return File.Exists (fullPath);
        }

        public void Drop(string path) {
            throw new NotSupportedException ();
        }
    }

    /// <summary>
    /// Assets resource manager.
    /// </summary>
    public class StandaloneAssetsStorage : IAssetStorage
    {
        /// <summary>
        /// The asset parser.
        /// Responsible for parsing raw data into unity typed assets
        /// </summary>
        IAssetParser assetParser_;

        /// <summary>
        /// The path to the resource manager cache directory.
        /// This is where the user rw directory will be created.
        /// </summary>
        public String LocalStorage {
            get {
                return Application.persistentDataPath;
            }
        }

        public string PrecachePath {
            get {
                return Path.Combine (Application.streamingAssetsPath, "precache");
            }
        }

        public string CachePath {
            get {
                return FileCache.Folder;
            }
        }

        /// <summary>
        /// Maps a request path to a cache file name. Examples: "a/contextConfig.amf?ux=12" keeps
        /// only "a/contextConfig.amf". "m/song.mp3?ux=5" first gains ".mp3", then becomes
        /// "m/song.mp3_5.mp3". "img.png?ux=7" becomes "img.png_7".
        /// </summary>
        string FixPathString_(string path) {

            // The context config drops its ux query entirely, so every ux value maps to the same
            // file.
            if (path.Contains ("contextConfig.amf?ux=")) {
                var split = path.Split (new string[] { "?ux=" }, StringSplitOptions.None);

                return split [0];
            }

            if (path.Contains (".mp3") && !path.EndsWith (".mp3")) {
                path += ".mp3";
            }

            var tmp = path.Replace("?ux=", "_");
            return tmp;

        }

        public string Put(string path, byte[] data) {
            path = FixPathString_ (path);

            // Trimming slashes and backslashes from both ends stops Path.Combine from discarding
            // CachePath.
            var fullPath = Path.Combine (CachePath,
                               path.Trim ('/').Trim ('\\'));

            // Creates any missing parent folders before writing.
            Directory.CreateDirectory (Path.GetDirectoryName (fullPath));

            // Write failures accepted by Exceptions.NotFatal are logged and swallowed, and the
            // full path is returned either way.
            Exceptions.TryFilterCatch (() => {
                File.WriteAllBytes (fullPath, data);
            }, Exceptions.NotFatal, (ex) => {
                Log.Error ("Unable to write {0}:\n{1}", path, Exceptions.FullMessage (ex));
            });

            return fullPath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrideRen.Managers.StandaloneAssetsStorage"/> class.
        /// </summary>
        public StandaloneAssetsStorage (IAssetParser assetParser, IConfig config)
        {
            assetParser_ = assetParser;
            Log.Info ("Cache path is: {0}", LocalStorage);
        }


        public IAssetHandle<T> Get<T> (string path) where T : UnityEngine.Object {
            path = FixPathString_ (path);

            var localPath = string.Format ("{0}/{1}",
                                           CachePath,
                                           path);

            // File was loaded
            if (File.Exists (localPath)) {

                var ta = new AssetHandle<T> ();
                Dispatcher.Current.PostBackgroundTask (() => {
                    var bytes = File.ReadAllBytes(localPath);

                    Dispatcher.Current.PostTask (() => {
                        var asset = assetParser_.Parse<T>(bytes, localPath);
                        ta.SetAsset (asset);
                    });
                });

                return ta;
            }

            // A path not found in the cache folder is tried in the precache, which throws if it is
            // missing there too.
            return LoadFromPrecache<T> (path);
        }

        /// <summary>
        /// Coroutine that yields one frame at a time until the bundle request finishes, then hands
        /// the bundle to the handle.
        /// </summary>
        IEnumerator CreateBundleAsync (AssetBundleCreateRequest abcr, AssetHandle<AssetBundle> loadingAsset)
        {
            while (!abcr.isDone) {
                yield return null;
            }

            loadingAsset.SetAsset (abcr.assetBundle);
        }

        IAssetHandle<T> LoadFromPrecache<T> (string path) where T : UnityEngine.Object {
            // Example: "ui/icon.png" is looked up as "ui/icon.png.bytes" under PrecachePath, while
            // a path containing ".mp3" keeps its name.
            var localPath = Path.Combine (PrecachePath, path + (path.Contains (".mp3") ? string.Empty : ".bytes"));

            if (File.Exists (localPath)) {

                var ta = new AssetHandle<T> ();
                Dispatcher.Current.PostBackgroundTask (() => {
                    var bytes = File.ReadAllBytes(localPath);

                    Dispatcher.Current.PostTask (() => {
                        var asset = assetParser_.Parse<T>(bytes, localPath);
                        ta.SetAsset (asset);
                    });
                });

                return ta;
            }

            // A miss here throws InvalidOperationException carrying the precache path.
            throw new InvalidOperationException (localPath);
        }

        public bool IsCached (string path) {
            path = FixPathString_ (path);

            var localPath = string.Format ("{0}/{1}",
                                           CachePath,
                                           path);

            var result = File.Exists (localPath);

            // The precache check applies the same .bytes rule as LoadFromPrecache.
            if (!result) {
                if (!path.Contains (".mp3")) {
                    path += ".bytes";
                }

                var precachePath = Path.Combine (PrecachePath, path);

                return File.Exists (precachePath);
            }

            return result;
        }

        public void Drop(string path) {
            path = FixPathString_ (path);

            // Only the copy in the cache folder is deleted; precache files stay in place.
            if (IsCached (path)) {
                File.Delete (Path.Combine(CachePath, path));
            }
        }
    }
}
