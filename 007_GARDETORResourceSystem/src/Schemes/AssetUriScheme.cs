/*
 * Byte-backed scheme codes for asset URIs, with None at zero, which is the enum's default value.
 */
namespace GARDETOR.ResourceSystem.Schemes
{
    public enum AssetUriScheme : byte
    {
        None = 0,
        EmbeddedResources = 1,
        AssetStreamResources = 2,
        EditorAseetDatabaseResource = 3,
        ResourceStorageResources = 4,
        ExternalResources = 5
    }
}
