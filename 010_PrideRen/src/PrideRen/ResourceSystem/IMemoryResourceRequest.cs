/*
 * Exposes a read-only LoadToMemory flag to internal resource requests.
 */
namespace PrideRen.ResourceSystem {
    internal interface IMemoryResourceRequest {
        bool LoadToMemory { get; }
    }
}
