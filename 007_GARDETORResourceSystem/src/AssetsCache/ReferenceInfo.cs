/*
 * Pairs a lowercased request key with the GameObject that requested it. Equality and the hash code
 * combine both values, so equal pairs behave as one key in hashed collections.
 */
using System;
using UnityEngine;

namespace GARDETOR.ResourceSystem.AssetsCache
{
    public class ReferenceInfo
    {
        public string RequestKey { get; private set; }
        public GameObject Referrer { get; private set; }

        public ReferenceInfo(string requestKey, GameObject referrer)
        {
            // Lowercasing here makes keys compare without regard to case in Equals and in the
            // matching done by AssetReferenceInfo. A null key throws at this call.
            RequestKey = requestKey.ToLower();
            Referrer = referrer;
        }

        public override bool Equals(object obj)
        {
            ReferenceInfo referenceInfo = obj as ReferenceInfo;
            if (referenceInfo == null)
            {
                return false;
            }
            return RequestKey == referenceInfo.RequestKey && Referrer == referenceInfo.Referrer;
        }

        public override int GetHashCode()
        {
            return RequestKey.GetHashCode() ^ Referrer.GetHashCode();
        }
    }
}
