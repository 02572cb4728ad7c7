/*
 * Decorator over a master request that is named after a scene and keeps that scene name.
 */
using GARDETOR.AsyncRequests;
using GARDETOR.ResourceSystem.Models;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class SceneLoadingRequestBase : RequestDecorator
    {
        public string SceneName { get; private set; }

        public SceneLoadingRequestBase(string sceneName, IAsyncRequest masterRequest) : base(sceneName, masterRequest)
        {
            this.SceneName = sceneName;
        }
    }
}
