/*
 * Request for a scene by name, with a priority and a flag for loading it to memory; the scene name
 * is also passed to the base request.
 */
namespace ResourceSystem
{
    public class SceneRequest : PrideRen.ResourceSystem.BasicResourceRequest, PrideRen.ResourceSystem.IMemoryResourceRequest
    {
        public SceneRequest(string sceneName, ResourcesPriority priority, bool loadToMemory)
            : base(sceneName, priority)
        {
            SceneName = sceneName;
            LoadToMemory = loadToMemory;
        }

        public string SceneName { get; private set; }
        public bool LoadToMemory { get; private set; }
    }
}
