/*
 * Holds the references for one cached asset, together with its key and priority. Two references
 * match when their referrers are equal and either their request keys are equal or the stored key
 * is null and the incoming key equals this asset's Key. AssetMemoryCache calls these methods while
 * it holds its lock.
 */
using GARDETOR.Common;
using System.Collections.Generic;
using UnityEngine;

namespace GARDETOR.ResourceSystem.AssetsCache
{
    internal class AssetReferenceInfo
    {
        public string Key { get; private set; }
        public Priority Priority { get; private set; }
        /// <summary>
        /// The setter is public, so assigning a new list replaces all references at once.
        /// </summary>
        public List<ReferenceInfo> ReferenceInfos { get; set; }

        public AssetReferenceInfo()
        {
            ReferenceInfos = new List<ReferenceInfo>();
        }

        public AssetReferenceInfo(string key, Priority priority) : this()
        {
            Key = key;
            Priority = priority;
        }

        /// <summary>
        /// UnityEngine.Object's == operator reports destroyed objects as null, so an entry whose
        /// referrers have all been destroyed also counts as free.
        /// </summary>
        public bool IsFree()
        {
            return ReferenceInfos.Count == 0 || ReferrersAreNull();
        }

        public bool ContainsReference(ReferenceInfo referenceInfo)
        {
            bool contains = false;

            for (int i = 0; i < ReferenceInfos.Count; i++)
            {
                if (!IsSameReferrenceInfos(referenceInfo, ReferenceInfos[i]))
                {
                    continue;
                }

                contains = true;
                break;
            }

            return contains;
        }

        /// <summary>
        /// Walks backwards so removals do not shift items not yet visited. RemoveReference deletes
        /// every match, which can shrink the list below i; the bounds check skips those indices.
        /// Returns true if at least one reference with this referrer was found.
        /// </summary>
        public bool RemoveReferenceInfos(GameObject referrer)
        {
            int j = ReferenceInfos.Count - 1;
            bool removed = false;
            for (int i = j; i >= 0; i--)
            {
                if (i >= ReferenceInfos.Count)
                {
                    continue;
                }

                ReferenceInfo referenceInfo = ReferenceInfos[i];
                if (referenceInfo.Referrer == referrer)
                {
                    RemoveReference(referenceInfo);
                    removed = true;
                }
            }

            return removed;
        }

        /// <summary>
        /// Deletes every matching reference, not just the first, walking backwards so RemoveAt
        /// keeps earlier indices valid.
        /// </summary>
        public void RemoveReference(ReferenceInfo referenceInfo)
        {
            for (int i = ReferenceInfos.Count - 1; i > -1; i--)
            {
                if (!IsSameReferrenceInfos(referenceInfo, ReferenceInfos[i]))
                {
                    continue;
                }

                ReferenceInfos.RemoveAt(i);
            }
        }

        public void AddReference(ReferenceInfo referenceInfo)
        {
            ReferenceInfos.Add(referenceInfo);
        }

        private bool ReferrersAreNull()
        {
            bool shouldRemoved = true;

            for (int i = 0; i < ReferenceInfos.Count; i++)
            {
                if (ReferenceInfos[i].Referrer != null)
                {
                    shouldRemoved = false;
                    break;
                }
            }

            return shouldRemoved;
        }

        /// <summary>
        /// Referrers are compared first. With equal referrers, the keys must be equal, or the
        /// stored key must be null while the incoming key equals this entry's Key.
        /// </summary>
        private bool IsSameReferrenceInfos(ReferenceInfo referenceInfo, ReferenceInfo myReferrenceInfo)
        {
            if (referenceInfo.Referrer != myReferrenceInfo.Referrer)
            {
                return false;
            }
            else
            {
                return myReferrenceInfo.RequestKey == referenceInfo.RequestKey | (myReferrenceInfo.RequestKey == null && referenceInfo.RequestKey == Key);
            }
        }
    }
}
