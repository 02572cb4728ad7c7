/*
 * Contract for an in-memory asset cache that records which references hold each asset key, with a
 * priority per addition. The Remove overloads and RemoveUnusedAssets return lists of keys, and
 * GetAssetPaths and GetReferenceInfos expose the cache contents.
 */
using System.Collections.Generic;
using GARDETOR.Common;
using GARDETOR.ResourceSystem.AssetsCache;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IAssetMemoryCache
    {
        /// <summary>
        /// Priority defaults to Middle when omitted.
        /// </summary>
        void Add(ReferenceInfo referenceInfo, string assetKey, Priority priority = Priority.Middle);
        bool Contains(string assetKey);
        List<string> Remove(ReferenceInfo referenceInfo, List<string> assetKeys);
        List<string> Remove(ReferenceInfo referenceInfo);
        List<string> Remove(GameObject referrer);
        List<string> RemoveUnusedAssets(Priority priority);
        void Clear();

        List<string> GetAssetPaths();
        List<ReferenceInfo> GetReferenceInfos(string assetKey);
    }
}
