/*
 * Request to load one asset bundle, using the bundle key as the request key, with a flag set at
 * construction that says whether the bundle is loaded into memory.
 */
using PrideRen.ResourceSystem;

namespace ResourceSystem.Requests
{
    public class BundleLoadRequest : BasicResourceRequest, IMemoryResourceRequest
    {
        public BundleLoadRequest(string bundleKey, ResourcesPriority priority, bool loadToMemory)
            : base(bundleKey, priority)
        {
            LoadToMemory = loadToMemory;
        }

        public bool LoadToMemory { get; private set; }
    }
}
