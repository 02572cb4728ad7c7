/*
 * Internal request for a resource by key and priority that also carries the runtime Type to load,
 * readable through ITypedResourceRequest.
 */
using System;

namespace PrideRen.ResourceSystem {
    internal class ExternalResourceRequest : BasicResourceRequest,ITypedResourceRequest {
        public ExternalResourceRequest( string key, Type resourceType, ResourcesPriority priority ) : base( key, priority ) {
            ResourceType = resourceType;
        }

        public Type ResourceType { get; set; }
    }
}
