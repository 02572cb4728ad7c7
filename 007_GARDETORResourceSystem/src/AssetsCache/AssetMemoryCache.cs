/*
 * Tracks which referrers hold each cached asset, keyed by asset key without regard to case. Add
 * creates an entry on first use and attaches a reference to it. The Remove overloads detach
 * references and return the keys whose entries became free and were dropped, so callers know which
 * assets can be released. RemoveUnusedAssets sweeps free entries up to a given priority. Entries
 * live in one dictionary that Add, Contains, the Remove overloads, RemoveUnusedAssets, Clear and
 * GetReferenceInfos lock around.
 */
using GARDETOR.Common;
using GARDETOR.ResourceSystem.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GARDETOR.ResourceSystem.AssetsCache
{
    public class AssetMemoryCache : IAssetMemoryCache
    {
        /// <summary>
        /// Built with OrdinalIgnoreCase, so "UI/Icon" and "ui/icon" resolve to the same entry.
        /// </summary>
        private readonly Dictionary<string, AssetReferenceInfo> _cache;

        public AssetMemoryCache()
        {
            _cache = new Dictionary<string, AssetReferenceInfo>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A null referenceInfo is ignored. The priority is used only when the entry is first
        /// created; a later Add with another priority keeps the first one. A reference already
        /// present is not added twice.
        /// </summary>
        public void Add(ReferenceInfo referenceInfo, string assetKey, Priority priority = Priority.Common)
        {
            if (referenceInfo == null)
            {
                return;
            }
            lock (_cache)
            {
                AssetReferenceInfo assetReferenceInfo;
                if (!_cache.TryGetValue(assetKey, out assetReferenceInfo))
                {
                    assetReferenceInfo = new AssetReferenceInfo(assetKey, priority);
                    _cache.Add(assetKey, assetReferenceInfo);
                }

                AddReference(referenceInfo, assetReferenceInfo);
            }
        }

        public bool Contains(string assetKey)
        {
            lock (_cache)
            {
                return ContainsNoLock(assetKey);
            }
        }

        /// <summary>
        /// Only the Referrer of referenceInfo is used: for each key a new ReferenceInfo is built
        /// from that key and the referrer. Keys that are not cached, or not held by this referrer,
        /// are skipped. The result lists only the keys whose entries became free and were deleted.
        /// </summary>
        public List<string> Remove(ReferenceInfo referenceInfo, List<string> assetKeys)
        {
            List<string> result = new List<string>();

            lock (_cache)
            {
                GameObject referrer = referenceInfo.Referrer;
                int count = assetKeys.Count;
                for (int i = 0; i < count; i++)
                {
                    string assetKey = assetKeys[i];
                    if (!ContainsNoLock(assetKey))
                    {
                        continue;
                    }

                    AssetReferenceInfo assetReferenceInfo = _cache[assetKey];

                    ReferenceInfo referenceInfoToRemove = new ReferenceInfo(assetKey, referrer);

                    if (!assetReferenceInfo.ContainsReference(referenceInfoToRemove))
                    {
                        continue;
                    }

                    assetReferenceInfo.RemoveReference(referenceInfoToRemove);

                    // IsFree is also true when every remaining reference has a null referrer, so
                    // an entry can be dropped while references are still listed.
                    if (assetReferenceInfo.IsFree())
                    {
                        _cache.Remove(assetKey);
                        result.Add(assetKey);
                    }
                }
            }

            return result;
		}

        /// <summary>
        /// Applies the key-by-key removal to every key currently cached, for this reference's
        /// referrer.
        /// </summary>
        public List<string> Remove(ReferenceInfo referenceInfo)
        {
            List<string> allAssetKeys = _cache.Keys.ToList();
            return Remove(referenceInfo, allAssetKeys);
        }

        /// <summary>
        /// Drops every reference held by this referrer from every entry. Keys are collected first
        /// and deleted after the loop, because the dictionary cannot be changed while its Keys are
        /// being enumerated.
        /// </summary>
        public List<string>  Remove(GameObject referrer)
        {
            List<string> keysToRemove = new List<string>();

            lock (_cache)
            {
                foreach (string requestKey in _cache.Keys)
                {
                    // The lowercased key still finds the entry through the case-insensitive
                    // comparer, and it is this lowercased form that the method returns.
                    string assetKey = requestKey.ToLower();
                    AssetReferenceInfo assetReferenceInfo = _cache[assetKey];

                    bool removedReferenceInfo = assetReferenceInfo.RemoveReferenceInfos(referrer);

                    // Only entries this call changed are deleted; an entry that was already free
                    // and lost nothing here stays until RemoveUnusedAssets sweeps it.
                    if (removedReferenceInfo && assetReferenceInfo.IsFree())
                    {
                        keysToRemove.Add(assetKey);
                    }
                }

                int keysToRemoveCount = keysToRemove.Count;
                for (int i = 0; i < keysToRemoveCount; i++)
                {
                    _cache.Remove(keysToRemove[i]);
                }
            }

            return keysToRemove;
        }

        /// <summary>
        /// Removes free entries whose Priority has an integer value at most that of the argument.
        /// The matches are collected during enumeration and deleted afterwards; the returned list
        /// holds the removed keys.
        /// </summary>
        public List<string> RemoveUnusedAssets(Priority priority)
        {
            lock (_cache)
            {
                List<string> releasedKeys = new List<string>();

                foreach (var pair in _cache)
                {
                    AssetReferenceInfo assetReferenceInfo = pair.Value;
                    if (assetReferenceInfo.IsFree() && (int)assetReferenceInfo.Priority <= (int) priority)
                    {
                        releasedKeys.Add(pair.Key);
                    }
                }

                int releasedKeysCount = releasedKeys.Count;
                for (int i = 0; i < releasedKeysCount; i++)
                {
                    string key = releasedKeys[i];
                    _cache.Remove(key);
                }

				return releasedKeys;
            }
		}

        public void Clear()
        {
            lock (_cache)
            {
                _cache.Clear();
            }
        }

        /// <summary>
        /// Returns a separate list, so callers can change it without touching the cache.
        /// </summary>
        public List<string> GetAssetPaths()
        {
            return new List<string>(_cache.Keys);
        }

        /// <summary>
        /// An unknown key gives an empty list. Each reference is rebuilt, so callers never get the
        /// entry's own list.
        /// </summary>
        public List<ReferenceInfo> GetReferenceInfos(string assetKey)
        {
            List<ReferenceInfo> refInfos = new List<ReferenceInfo>();

            lock (_cache)
            {
                AssetReferenceInfo assetReferenceInfo;
                if (!_cache.TryGetValue(assetKey, out assetReferenceInfo))
                {
                    return refInfos;
                }
                foreach (ReferenceInfo refInfo in assetReferenceInfo.ReferenceInfos)
                {
                    ReferenceInfo copyRefInfo = new ReferenceInfo(refInfo.RequestKey, refInfo.Referrer);
                    refInfos.Add(copyRefInfo);
                }
            }
            return refInfos;
        }

        /// <summary>
        /// Callers must already hold the lock on _cache.
        /// </summary>
        private bool ContainsNoLock(string key)
        {
            return _cache.ContainsKey(key);
        }

        /// <summary>
        /// Skips a reference that matches one already present, so each referrer and key pair counts
        /// only once.
        /// </summary>
        private void AddReference(ReferenceInfo referenceInfo, AssetReferenceInfo assetReferenceInfo)
        {
            if (assetReferenceInfo.ContainsReference(referenceInfo))
            {
                return;
            }

            assetReferenceInfo.AddReference(referenceInfo);
        }
    }
}
