/*
 * Three kinds of locally available resource sources.
 */
namespace PrideRen.ResourceSystem {
    public enum LocalResourceType {
        EmbeddedResource,
        StreamingAssetResource,
        EditorAssetDatabase
    }
}
