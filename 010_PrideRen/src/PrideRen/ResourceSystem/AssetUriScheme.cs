/*
 * Byte-sized set of asset source kinds, with None as the zero default.
 */
namespace PrideRen.ResourceSystem {
    public enum AssetUriScheme : byte {
        None,
        EmbeddedResources,
        AssetStreamResources,
        EditorAseetDatabaseResource,
        ResourceStorageResources,
        ExternalResources
    }
}
