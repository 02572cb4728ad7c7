/*
 * Asset load request that adds a resource type, a load-to-memory flag and reference info to the
 * base key and priority.
 */
using System;

namespace PrideRen.ResourceSystem {
    public class AssetResourceRequest : BasicResourceRequest, ITypedResourceRequest, IMemoryResourceRequest {

        internal AssetResourceRequest(string key, Type resourceType, bool loadToMemory, ResourcesPriority priority, ReferenceInfo referenceInfo) :base(key, priority) {
            ReferenceInfo = referenceInfo;
            ResourceType = resourceType;
            LoadToMemory = loadToMemory;
        }

        public bool LoadToMemory { get; private set; }

        public Type ResourceType { get; private set; }

        internal ReferenceInfo ReferenceInfo { get; set; }

        /// <summary>
        /// Internal delegate field, null until assigned, so callers must check it before invoking.
        /// </summary>
        internal Func<bool> IsInMemory;
    }
}
