/*
 * Typed wrapper built from an untyped asset request; it passes that request's type and memory flag
 * to the base.
 */
namespace PrideRen.ResourceSystem {

    public class AssetResourceRequest<T> : MemmoryTypedResourceRequest<T> {
        internal AssetResourceRequest(AssetResourceRequest assetResourceRequest) : base(assetResourceRequest, assetResourceRequest.ResourceType, assetResourceRequest.LoadToMemory) {

        }
    }
}
