/*
 * Typed request for a scene load with a bool result, taking its memory flag from the SceneRequest.
 */
namespace ResourceSystem
{
    public class SceneLoadRequest : PrideRen.ResourceSystem.MemmoryTypedResourceRequest<bool>
    {
        internal SceneLoadRequest(SceneRequest sceneRequest)
            : base(sceneRequest, typeof(bool), sceneRequest.LoadToMemory)
        { }
    }
}
