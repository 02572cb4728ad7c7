/*
 * Debug view of one reference to a cached asset: the request key and the referrer's name.
 */
using System;
using GARDETOR.ResourceSystem.AssetsCache;

namespace GARDETOR.ResourceSystem.Utils.Debug
{
    public class AssetReferrerInfo
    {
        public string AssetRequestKey { get; set; }
        public string ReferrerName { get; set; }

        public AssetReferrerInfo(ReferenceInfo referenceInfo)
        {
            if (referenceInfo == null) throw new ArgumentNullException("referenceInfo");

            // A null referrer becomes an empty name, so the debug output never holds null here.
            ReferrerName = referenceInfo.Referrer == null ? string.Empty : referenceInfo.Referrer.name;
            AssetRequestKey = referenceInfo.RequestKey;
        }
    }
}
