/*
 * Contract that converts an AssetBundleManifest model to a byte array and back.
 */
using GARDETOR.ResourceSystem.Models;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IManifestSerializer
    {
        byte[] Serialize(AssetBundleManifest manifest);
        AssetBundleManifest Deserialize(byte[] data);
    }
}
