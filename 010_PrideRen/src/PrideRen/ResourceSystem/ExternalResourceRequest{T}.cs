/*
 * Generic request that can only be built internally; it hands an untyped external request and its
 * ResourceType to TypedResourceRequest<T>.
 */
namespace PrideRen.ResourceSystem {
    public class ExternalResourceRequest<T> : TypedResourceRequest<T> {
        internal ExternalResourceRequest( ExternalResourceRequest innerResourceRequest ) : base( innerResourceRequest,innerResourceRequest.ResourceType ) {
        }
    }
}
