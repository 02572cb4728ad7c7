/*
 * Request list over requests that yield AssetBundles. It keeps the BundleInfos it was built for
 * and carries a fixed name shared by every instance.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Models;
using UnityEngine;

namespace GARDETOR.ResourceSystem.BundleLoading
{
    public class BundlesListLoadToMemoryRequest : AsyncRequestList<IAsyncRequest<AssetBundle>>
    {
        public IEnumerable<BundleInfo> BundleInfos { get; private set; }

        public BundlesListLoadToMemoryRequest(IEnumerable<BundleInfo> bundleInfos) : base(0)
        {
            // The sequence is kept as passed; nothing in this class adds requests for it.
            this.BundleInfos = bundleInfos;
            this.Name = "BundlesList_LoadToMemory";
        }

        protected override void ForTest()
        {
            base.ForTest();

            var currentCounter = this.LoadedCount;
            var totalCounter = this.TotalRequestsInPlanCount;

			currentCounter = this.LoadedCount;
			totalCounter = this.TotalRequestsInPlanCount;
		}
	}
}
