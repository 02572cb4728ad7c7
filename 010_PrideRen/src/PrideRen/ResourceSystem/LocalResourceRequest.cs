/*
 * Describes a request for a local asset: its path, which also serves as the request key, the kind
 * of local source and the expected type. The generic form wraps one such request to expose typed
 * results. GetLocalResourceTypeByScheme converts a URI scheme into the matching kind of local
 * source.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public class LocalResourceRequest : BasicResourceRequest, ITypedResourceRequest
    {
         internal LocalResourceRequest(string assetPath,LocalResourceType resourceLoacationType, Type resourceType, ResourcesPriority priority)
            : base(assetPath, priority)
        {
            AssetPath = assetPath;
            ResourceLocationType = resourceLoacationType;
            ResourceType = resourceType;
        }

        public string AssetPath { get; private set; }
        public LocalResourceType ResourceLocationType { get; private set; }
        public Type ResourceType { get; private set; }

        /// <summary>
        /// Only the embedded, streaming and editor asset database schemes are local. Any other
        /// value, including None, throws ArgumentOutOfRangeException.
        /// </summary>
        public static LocalResourceType GetLocalResourceTypeByScheme(AssetUriScheme scheme)
        {
            switch (scheme)
            {
                case AssetUriScheme.EmbeddedResources:
                    return LocalResourceType.EmbeddedResource;
                case AssetUriScheme.AssetStreamResources:
                    return LocalResourceType.StreamingAssetResource;
                case AssetUriScheme.EditorAseetDatabaseResource:
                    return LocalResourceType.EditorAssetDatabase;
                default:
                    throw new ArgumentOutOfRangeException("scheme", scheme, null);
            }
        }
    }

    public class LocalResourceRequest<T> : TypedResourceRequest<T>
    {
        internal LocalResourceRequest(LocalResourceRequest innerResourceRequest)
            : base(innerResourceRequest, innerResourceRequest.ResourceType)
        {
        }
    }
}
