/*
 * Plain async request, with no master request, that carries the SceneInfo and LoadSceneMode for a
 * scene load.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.Models;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class UnitySceneLoadingRequest : AsyncRequest
    {
        public LoadSceneMode LoadMode { get; private set; }
        public SceneInfo SceneInfo { get; private set; }

        public UnitySceneLoadingRequest(SceneInfo sceneInfo, LoadSceneMode loadMode)
        {
            SceneInfo = sceneInfo;
            LoadMode = loadMode;
        }
    }
}
