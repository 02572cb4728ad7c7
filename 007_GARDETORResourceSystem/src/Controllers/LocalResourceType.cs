/*
 * Lists the local sources a resource can be loaded from.
 */
namespace GARDETOR.ResourceSystem.Controllers
{
    public enum LocalResourceType
    {
        EmbeddedResource,
        StreamingAssetResource,
        EditorAssetDatabase
    }
}
