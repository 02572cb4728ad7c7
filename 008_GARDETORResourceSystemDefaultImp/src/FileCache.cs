using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    /// <summary>
    /// Cached files under one folder: the file of key "a/b" at ux 3 is "folder/a/b.3". What is on
    /// disk is the cache, so it lasts from one run to the next.
    /// </summary>
    public class FileCache : IFileCache
    {
        private readonly string _folder;

        public FileCache(string folder)
        {
            _folder = Path.GetFullPath(folder);
            FileCacheNameProvider = new FileCacheNameProvider();
        }

        public IFileCacheNameProvider FileCacheNameProvider { get; private set; }

        public void Init()
        {
            Directory.CreateDirectory(_folder);
        }

        public IAsyncRequest InitAsync()
        {
            var request = new AsyncRequest();
            request.SetMainProcess(() =>
            {
                Init();
                request.Resolve();
            });
            return request;
        }

        public string GetCachePath(string key, uint ux)
        {
            return Path.Combine(_folder, key + "." + ux);
        }

        /// <summary>
        /// value is where the entry's file belongs; a file downloaded elsewhere (localPath) is copied there.
        /// </summary>
        public bool Add(string key, string value, uint ux, string localPath)
        {
            if (Path.GetFullPath(localPath) != Path.GetFullPath(value))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(value));
                File.Copy(localPath, value, true);
            }
            return File.Exists(value);
        }

        /// <summary>
        /// Deletes every version of the key; false if there was none.
        /// </summary>
        public bool Remove(string key)
        {
            var files = EntryFiles(key).ToList();
            files.ForEach(File.Delete);
            return files.Count > 0;
        }

        public void RemoveAll()
        {
            if (Directory.Exists(_folder))
            {
                Directory.Delete(_folder, true);
            }
            Init();
        }

        public bool Contains(string key, uint ux)
        {
            return File.Exists(GetCachePath(key, ux));
        }

        public bool TryGet(string key, uint ux, out string value)
        {
            value = GetCachePath(key, ux);
            return File.Exists(value);
        }

        public void Clear()
        {
            RemoveAll();
        }

        public bool IsEmpty()
        {
            return !GetKeys().Any();
        }

        public bool Contains(string url)
        {
            return EntryFiles(FileCacheNameProvider.GetFileCacheKey(url)).Any();
        }

        public IEnumerable<string> GetKeys()
        {
            if (!Directory.Exists(_folder))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.EnumerateFiles(_folder, "*", SearchOption.AllDirectories).Select(KeyOf).Where(k => k != null).Distinct().ToList();
        }

        public long GetAvailableSpace()
        {
            return new DriveInfo(_folder).AvailableFreeSpace;
        }

        /// <summary>
        /// The key of a cached file, or null for a file that is no entry (e.g. a download's .tmp).
        /// </summary>
        private string KeyOf(string file)
        {
            string relative = Path.GetRelativePath(_folder, file).Replace(Path.DirectorySeparatorChar, '/');
            int dot = relative.LastIndexOf('.');
            uint ux;
            return dot > 0 && uint.TryParse(relative.Substring(dot + 1), out ux) ? relative.Substring(0, dot) : null;
        }

        private IEnumerable<string> EntryFiles(string key)
        {
            string pattern = Path.Combine(_folder, key);
            string directory = Path.GetDirectoryName(pattern);
            if (!Directory.Exists(directory))
            {
                return Enumerable.Empty<string>();
            }
            return Directory.GetFiles(directory, Path.GetFileName(pattern) + ".*").Where(f => KeyOf(f) == key);
        }
    }
}
