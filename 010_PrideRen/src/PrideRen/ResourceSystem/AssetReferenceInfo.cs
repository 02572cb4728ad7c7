/*
 * Holds one cached object with its priority and the ReferenceInfo values that keep it;
 * AssetMemoryCache adds and removes these references and evicts the entry once it is free.
 */
using System.Collections.Generic;
using System.Linq;

namespace PrideRen.ResourceSystem
{
    internal class AssetReferenceInfo
    {
        public AssetReferenceInfo()
        {
            ReferenceInfos = new List<ReferenceInfo>();
        }

        public AssetReferenceInfo(object data, ResourcesPriority priority)
            : this()
        {
            Data = data;
            Priority = priority;
        }

        public object Data { get; private set; }
        public List<ReferenceInfo> ReferenceInfos { get; private set; }
        public ResourcesPriority Priority { get; private set; }

        /// <summary>
        /// Free when no references remain, or when every remaining one has a null Referrer, so
        /// references whose referrer has been cleared do not keep the data.
        /// </summary>
        public bool IsFree()
        {
            return ReferenceInfos.Count == 0 || ReferenceInfos.All(item => item.Referrer == null);
        }

        public bool ContainsReference(ReferenceInfo referenceInfo)
        {
            return ReferenceInfos.Any(item => item.Equals(referenceInfo));
        }

        public void RemoveReference(ReferenceInfo referenceInfo)
        {
            ReferenceInfos.RemoveAll(item => item.Equals(referenceInfo));
        }

        public void AddReference(ReferenceInfo referenceInfo)
        {
            ReferenceInfos.Add(referenceInfo);
        }
    }
}
