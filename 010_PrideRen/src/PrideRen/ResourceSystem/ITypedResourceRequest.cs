/*
 * Internal contract exposing the runtime Type a request should produce.
 */
using System;

namespace PrideRen.ResourceSystem {
    internal interface ITypedResourceRequest {
        Type ResourceType { get; }
    }
}
