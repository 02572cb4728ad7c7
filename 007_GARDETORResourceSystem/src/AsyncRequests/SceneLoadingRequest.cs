/*
 * Scene-loading decorator over a master request that also carries the SceneInfo and the
 * LoadSceneMode.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.Models;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class SceneLoadingRequest : SceneLoadingRequestBase
    {
        public LoadSceneMode LoadMode { get; private set; }
        public SceneInfo SceneInfo { get; private set; }

        /// <summary>
        /// sceneInfo.Name is read for the base call, so a null sceneInfo throws before the
        /// constructor body runs.
        /// </summary>
        public SceneLoadingRequest(SceneInfo sceneInfo, LoadSceneMode loadMode, IAsyncRequest masterRequest) : base(sceneInfo.Name, masterRequest)
        {
            SceneInfo = sceneInfo;
            LoadMode = loadMode;
        }
    }
}
