/*
 * Scene decorator request that holds what a scene preload needs. That is the bundles to load,
 * whether to load them into memory, and the names of the scene's dependencies.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Models;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.AsyncRequests
{
    public class ScenePreloadingRequest : SceneLoadingRequestBase
    {
        public bool LoadToMemory { get; private set; }
        public IEnumerable<BundleInfo> BundlesForLoad { get; private set; }
        public SceneInfo SceneInfo { get; private set; }
        public List<string> SceneDependencies { get; private set; }

        /// <summary>
        /// As in the base call, a null sceneInfo throws when sceneInfo.Name is read. The bundle
        /// sequence and the dependency list are kept as passed.
        /// </summary>
        public ScenePreloadingRequest(SceneInfo sceneInfo, bool loadToMemory, IEnumerable<BundleInfo> bundlesForLoad,
            List<string> sceneDependencies, IAsyncRequest master) : base(sceneInfo.Name, master)
        {
            this.SceneDependencies = sceneDependencies;
            this.SceneInfo = sceneInfo;
            this.LoadToMemory = loadToMemory;
            this.BundlesForLoad = bundlesForLoad;
        }
    }
}
