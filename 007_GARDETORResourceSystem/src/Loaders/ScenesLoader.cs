/*
 * Loads Unity scenes asynchronously through a producer-consumer queue keyed by scene name.
 * LoadSceneAsync returns a UnitySceneLoadingRequest at once and registers it together with a
 * factory delegate. When the controller invokes that delegate, CreateRequest builds a request
 * whose main process starts SceneManager.LoadSceneAsync and hands the resulting operation to a
 * coroutine task that resolves the request.
 */
using System;
using GARDETOR.AsyncRequests;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.AsyncRequests.ProducerConsumer;
using GARDETOR.ResourceSystem.AsyncRequests;
using GARDETOR.ResourceSystem.Models;
using GARDETOR.RoutineWork;
using GARDETOR.RoutineWork.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Класс управления загрузкой сцен
    /// </summary>
    internal class ScenesLoader
    {
        private readonly ProducerConsumerController<string> _requestLoadingQueue;

        internal ScenesLoader(int maxActiveRequestsCount)
        {
            ConsumerSettings loaderSettings = new ConsumerSettings(new UnityThreadAsyncProcessProvider())
            {
                MaxRunningRequestsCount = maxActiveRequestsCount,
                UseDispatcher = true
            };

            _requestLoadingQueue = new ProducerConsumerController<string>(
                "scenes_loader",
                loaderSettings
            );
        }

        /// <summary>
        /// Асинхронно загрузить сцену
        /// </summary>
        /// <param name="sceneInfo">Информация о сцене</param>
        /// <param name="loadMode">Способ загрузки сцены</param>
        public UnitySceneLoadingRequest LoadSceneAsync(
            SceneInfo sceneInfo,
            LoadSceneMode loadMode
            )
        {
            var loadingRequest = new UnitySceneLoadingRequest(sceneInfo, loadMode);

            // A null sceneInfo is reported by failing the returned request before anything is
            // registered, not by throwing.
            if (sceneInfo == null)
            {
                loadingRequest.Fail(new ArgumentNullException("sceneInfo"));
                return loadingRequest;
            }

            _requestLoadingQueue.RegisterRequest(
                sceneInfo.Name,
                loadingRequest,
                delegate { return CreateRequest(sceneInfo.Name, loadMode); }
                );

            return loadingRequest;
        }

        /// <summary>
        /// Создает реквест для загрузки сцены
        /// </summary>
        /// <param name="sceneName">Название сцены</param>
        /// <param name="loadMode">Способ загрузки</param>
        /// <returns></returns>
        private IAsyncRequest CreateRequest(
            string sceneName,
            LoadSceneMode loadMode
            )
        {
            var loadRequest = new AsyncRequest();

            // SetMainProcess defers the load, so SceneManager.LoadSceneAsync is called only when
            // this process runs, not when the request is created.
            loadRequest.SetMainProcess(delegate()
            {
                AsyncOperation loadingOperation;
                try
                {
                    // If starting the load throws, the request fails and the method returns early,
                    // so no coroutine task is created.
                    loadingOperation = SceneManager.LoadSceneAsync(sceneName, loadMode);
                }
                catch (Exception e)
                {
                    loadRequest.Fail(e);
                    return;
                }

                // The AsyncOperation goes to a coroutine task whose callback calls Resolve with no
                // arguments. The task is started immediately afterwards.
                var loadWrapper = RoutineManager.CreateCoroutineTask(
                    loadingOperation,
                    delegate { loadRequest.Resolve(); }
                );
                loadWrapper.Start();
            });

            return loadRequest;
        }
    }
}
