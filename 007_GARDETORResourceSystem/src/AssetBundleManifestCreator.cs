/*
 * Adapts an IManifestSerializer to the IResourceDataCreator interface, so the bytes passed to
 * Create come back as whatever the serializer's Deserialize returns.
 */
using GARDETOR.ResourceSystem.Models;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem
{
    public class AssetBundleManifestCreator : IResourceDataCreator
    {
        public IManifestSerializer ManifestSerializer { get; private set; }

        public AssetBundleManifestCreator(IManifestSerializer manifestSerializer)
        {
            ManifestSerializer = manifestSerializer;
        }

        public object Create(byte[] data)
        {
            return ManifestSerializer.Deserialize(data);
        }
    }
}
