/*
 * Loads Unity scenes asynchronously on the main thread through CoroutineManager and records the
 * name and referrer of the last scene loaded in single mode, until ClearCurrentScene resets them.
 */
using System;
using System.Collections;
using PrideRen.ResourceSystem.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PrideRen.ResourceSystem
{
    internal class SceneManager
    {
        public SceneManager() { }

        public string CurrentSceneName { get; private set; }
        public GameObject CurrentSceneReferrer { get; private set; }

        /// <summary>
        /// Only queues the coroutine; loading starts at CoroutineManager's next LateUpdate, so
        /// onLoad never runs during this call.
        /// </summary>
        public void LoadSceneAsync(GameObject referrer, string sceneName, LoadSceneMode loadMode, Action onLoad, Action<float> onProgress = null)
        {
            SingletonBehaviour<CoroutineManager>.Instance.StartCoroutineInMainThread(LoadLevelAsync(referrer,
                                                                                          sceneName, loadMode, onLoad,
                                                                                          onProgress));
        }
        private IEnumerator LoadLevelAsync(GameObject referrer, string levelName, LoadSceneMode loadMode, Action onDone, Action<float> onProgress)
        {
            var asyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName, loadMode);
            while (!asyncOperation.isDone)
            {
                if (onProgress != null)
                {
                    onProgress(asyncOperation.progress);
                }
                yield return null;
            }

            // Reports once more after completion, so the caller also sees the final progress that
            // the loop exits before reporting.
            if (onProgress != null)
            {
                onProgress(asyncOperation.progress);
            }

            // Additive loads leave the recorded current scene unchanged.
            if (loadMode == LoadSceneMode.Single)
            {
                CurrentSceneName = levelName;
                CurrentSceneReferrer = referrer;
            }

            onDone();
        }

        public void ClearCurrentScene()
        {
            CurrentSceneReferrer = null;
            CurrentSceneName = null;
        }
    }
}
