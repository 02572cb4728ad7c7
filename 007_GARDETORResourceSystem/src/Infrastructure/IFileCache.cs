/*
 * Contract for a file cache whose entries are keyed by a string plus a uint ux. It also reports
 * available space through IStorage, and offers both a synchronous Init and an InitAsync that
 * returns a request.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.Controllers;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IFileCache : IStorage
    {
        IFileCacheNameProvider FileCacheNameProvider { get; }

        void Init();
        IAsyncRequest InitAsync();

        string GetCachePath(string key, uint ux);

        bool Add(string key, string value, uint ux, string localPath);

        bool Remove(string key);

        void RemoveAll();

        bool Contains(string key, uint ux);

        bool TryGet(string key, uint ux, out string value);

        void Clear();

        bool IsEmpty();

        /// <summary>
        /// Overload without a ux, which ScenesController uses when the manifest cannot name a
        /// scene's bundle.
        /// </summary>
        bool Contains(string url);

        IEnumerable<string> GetKeys();
    }
}
