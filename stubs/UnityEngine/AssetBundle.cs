// Stand-in for the Unity engine's AssetBundle and its requests: a bundle file is a zip archive whose
// entries are its assets; the archive comment holds the bundle's name (else the file name is used).
// Loads finish on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Bundles are read from disk and their assets built in a later frame, through requests that
    /// report completion, not from Unity's own bundle format. Each asset is built from its entry's
    /// bytes on first load, then cached under the name it was asked for.
    /// </summary>
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; private set; }

        internal void Complete(AssetBundle bundle)
        {
            assetBundle = bundle;
            Finish();
        }
    }

    public class AssetBundleRequest : ResourceRequest
    {
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundle : Object
    {
        private readonly Dictionary<string, byte[]> _entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private AssetBundle()
        {
        }

        /// <summary>Reads a zip archive; null, with an error logged, when the data is not one.</summary>
        internal static AssetBundle FromStream(Stream stream, string fallbackName)
        {
            try
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Read))
                {
                    var bundle = new AssetBundle { name = string.IsNullOrEmpty(zip.Comment) ? fallbackName : zip.Comment };
                    foreach (var entry in zip.Entries)
                    {
                        using (var data = new MemoryStream())
                        {
                            entry.Open().CopyTo(data);
                            bundle._entries[entry.FullName] = data.ToArray();
                        }
                    }
                    return bundle;
                }
            }
            catch (InvalidDataException e)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + fallbackName + "': " + e.Message);
                return null;
            }
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest();
            Engine.NextFrame(() =>
            {
                if (!File.Exists(path))
                {
                    Debug.LogError("Unable to open archive file: " + path);
                    request.Complete(null);
                    return;
                }
                using (var stream = File.OpenRead(path))
                {
                    request.Complete(FromStream(stream, Path.GetFileNameWithoutExtension(path)));
                }
            });
            return request;
        }

        public AssetBundleRequest LoadAssetAsync(string name)
        {
            return LoadAssetAsync(name, typeof(Object));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            var request = new AssetBundleRequest();
            Engine.NextFrame(() =>
            {
                var asset = LoadAsset(name, type);
                request.allAssets = asset != null ? new[] { asset } : new Object[0];
                request.Complete(asset);
            });
            return request;
        }

        public AssetBundleRequest LoadAssetWithSubAssetsAsync(string name)
        {
            // In this stub, allAssets holds only the named asset, with no sub-assets, unlike
            // Unity, whose request also lists the asset's sub-assets.
            return LoadAssetAsync(name);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (var asset in _loaded.Values)
                {
                    DestroyImmediate(asset);
                }
            }
            _loaded.Clear();
            DestroyImmediate(this);
        }

        /// <summary>An asset is named by its entry path, with or without the extension, or by its file name.</summary>
        private Object LoadAsset(string name, Type type)
        {
            Object asset;
            if (_loaded.TryGetValue(name, out asset) && type.IsInstanceOfType(asset))
            {
                return asset;
            }
            foreach (var entry in _entries)
            {
                string withoutExtension = Path.ChangeExtension(entry.Key, null);
                if (string.Equals(entry.Key, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(withoutExtension, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(withoutExtension), name, StringComparison.OrdinalIgnoreCase))
                {
                    asset = Resources.CreateAsset(entry.Key, entry.Value, type);
                    if (asset != null)
                    {
                        _loaded[name] = asset;
                        return asset;
                    }
                }
            }
            return null;
        }
    }
}
