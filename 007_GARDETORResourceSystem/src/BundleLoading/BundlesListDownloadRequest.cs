/*
 * Request list over downloads that each yield a string, with byte tracking. TotalSize is the
 * summed Size of the given bundles. Each progress change sets CurrentDownloadedSize to the same
 * share of that total.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.BundleLoading
{
    public class BundlesListDownloadRequest : AsyncRequestList<IAsyncRequest<string>>
    {
        private IEnumerable<BundleInfo> _bundleInfos;

        public long TotalSize { get; private set; }

        public long CurrentDownloadedSize { get; private set; }

        public BundlesListDownloadRequest(IEnumerable<BundleInfo> bundleInfos) : base(0)
        {
            _bundleInfos = bundleInfos;
            this.CalcTotalSize();

            this.AddProgressValueChangedHandler(this.CalculateByteslProgress);
        }

        private void CalcTotalSize()
        {
            // With a null sequence, TotalSize stays at its default of zero.
            if (_bundleInfos == null) return;

            TotalSize = 0;

            foreach (BundleInfo bi in _bundleInfos)
            {
                TotalSize += bi.Size;
            }
        }

        public override void Cancel()
        {
            base.Cancel();

            this.TotalSize = 0;
            this.CurrentDownloadedSize = 0;
        }

        /// <summary>
        /// Example: Progress 0.25 with TotalSize 4000 gives 1000. The cast to long truncates the
        /// product toward zero.
        /// </summary>
        private void CalculateByteslProgress(IAsyncRequest obj)
        {
            this.CurrentDownloadedSize = (long)(obj.Progress * TotalSize);
        }
    }
}
