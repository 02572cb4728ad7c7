using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using PrideRen.ResourceSystem;
using LocalResourceType = GARDETOR.ResourceSystem.Controllers.LocalResourceType;
using GARDETOR.ResourceSystem.Controllers;
using GARDETOR.ResourceSystem.Exceptions.Assets;
using GARDETOR.ResourceSystem.Utils;
using GARDETOR.RoutineWork;
using GARDETOR.RoutineWork.Tasks;
using UnityEngine;

namespace GARDETOR.ResourceSystem.Loaders
{
    /// <summary>
    /// Класс управления загрузкой встроенных в проект ассетов и ассетов из памяти устройства
    /// </summary>
    internal class LocalResourceLoader
    {
        /// <summary>
        /// Класс загружаемого ассета
        /// </summary>
        private class LoadingAsset
        {
            public string Path;
            public string RealPath;
            public RoutineTask Task;
            public Type AssetType;

            /// <summary>
            /// Колбэки к завершению загрузки
            /// </summary>
            public event Action<ObjectLoadedEventArgs<object>> Callbacks;

            /// <summary>
            /// Колбэки к прогрессу загрузки
            /// </summary>
            public event Action<float> ProgressCallbacks;

            public void OnCallbacks(ObjectLoadedEventArgs<object> args)
            {
                if (Callbacks != null)
                {
                    Callbacks(args);
                }
            }

            public void OnProgressCallbacks(float args)
            {
                if (ProgressCallbacks != null)
                {
                    ProgressCallbacks(args);
                }
            }
        }

        /// <summary>
        ///  Таски загрузки, [PATH, TASK]
        /// </summary>
        private Dictionary<string, LoadingAsset> _tasks = new Dictionary<string, LoadingAsset>();

        /// <summary>
        /// Загрузить ассет из памяти устройства или из ресурсов
        /// </summary>
        /// <param name="assetPath">Путь к файлу ассета</param>
        /// <param name="localResourceType">Локальный тип загружаемого ассета</param>
        /// <param name="type">Тип, в который будет укаст загруженный обьект</param>
        /// <param name="onDone">Колбэк завершения загрузки</param>
        /// <param name="onProgress">Колбэк прогресса загрузки</param>
        public void LoadResource(
            string assetPath,
            LocalResourceType localResourceType,
            Type type,
            Action<ObjectLoadedEventArgs<object>> onDone,
            Action<float> onProgress
            )
        {
            // An empty path is rejected as well, with the same ArgumentNullException as null.
            if (string.IsNullOrEmpty(assetPath))
            {
                throw new ArgumentNullException("assetPath");
            }

            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (onDone == null)
            {
                throw new ArgumentNullException("onDone");
            }

            LoadingAsset loadingAsset = GetLoadingAsset(assetPath, type, onDone, onProgress);

            // A task that already exists means the path is loading; the new callbacks were
            // attached in GetLoadingAsset and nothing is restarted.
            if (loadingAsset.Task == null)
            {
                loadingAsset.Task = StartLoading(loadingAsset, localResourceType);
                // The AssetDatabase and unknown-type branches return no task; they report a
                // failure through the callbacks at once.
                if (loadingAsset.Task != null)
                {
                    loadingAsset.Task.Start();
                }
            }
        }

        #region Приватные методы

        private LoadingAsset GetLoadingAsset(
            string assetPath,
            Type type,
            Action<ObjectLoadedEventArgs<object>> onDone,
            Action<float> onProgress)
        {
            LoadingAsset loadingAsset;

            // The type is taken only from the first request for a path; later calls with another
            // type receive the object loaded with the first type.
            if (!_tasks.TryGetValue(assetPath, out loadingAsset))
            {
                loadingAsset = new LoadingAsset
                {
                    Path = assetPath,
                    AssetType = type,
                    RealPath = assetPath
                };
                _tasks[assetPath] = loadingAsset;
            }

            loadingAsset.Callbacks += onDone;
            loadingAsset.ProgressCallbacks += onProgress;

            return loadingAsset;
        }

        /// <summary>
        /// Запустить загрузку ассета
        /// </summary>
        /// <param name="loadingAsset">Путь к файлу ассета</param>
        /// <param name="localResourceType">Локальный тип загружаемого ассета</param>
        private RoutineTask StartLoading(LoadingAsset loadingAsset, LocalResourceType localResourceType)
        {
            RoutineTask task = null;

            switch (localResourceType)
            {
                // Embedded and streaming loads return a coroutine task that the caller starts.
                case LocalResourceType.EmbeddedResource:
                    {
                        task = LoadEmbeddedResource(loadingAsset);
                        break;
                    }
                case LocalResourceType.StreamingAssetResource:
                    {
                        task = LoadSreamingAssetResource(loadingAsset);
                        break;
                    }
                case LocalResourceType.EditorAssetDatabase:
                    {
                        // No task is returned here; the entry is removed before the failure is
                        // reported, so later calls for this path start a new request.
                        TryRemoveTask(loadingAsset.Path);
                        LoadAssetDatabaseResource(loadingAsset);
                        break;
                    }
                default:
                    {
                        // The entry is removed here as well before the failure is reported.
                        TryRemoveTask(loadingAsset.Path);
                        loadingAsset.OnCallbacks(
                            new ObjectLoadedEventArgs<object>(
                                new ArgumentException("Undefinded localResourceType: " + localResourceType)
                            ));
                        break;
                    }
            }

            return task;
        }

        /// <summary>
        /// Загрузить ассет из папки StreamingAssets
        /// </summary>
        /// <param name="loadingAsset">Загружаемый ассет</param>
        private RoutineTask LoadSreamingAssetResource(LoadingAsset loadingAsset)
        {
            // Path keeps the relative key used in the dictionary; only RealPath gets the
            // StreamingAssets prefix.
            loadingAsset.RealPath = Path.Combine(Application.streamingAssetsPath, loadingAsset.Path);

            return RoutineManager.CreateCoroutineTask(StreamingAssetsLoadCoroutine(loadingAsset));
        }

        /// <summary>
        /// Загрузить ассет из ресурсов
        /// </summary>
        private RoutineTask LoadEmbeddedResource(LoadingAsset loadingAsset)
        {
            return RoutineManager.CreateCoroutineTask(EmbeddedResourceLoadCoroutine(loadingAsset));
        }

        /// <summary>
        /// Корутина загрузки ассета из папки StreamingAssets
        /// </summary>
        /// <param name="loadingAsset">Загружаемый ассет</param>
        private IEnumerator StreamingAssetsLoadCoroutine(LoadingAsset loadingAsset)
        {
            loadingAsset.OnProgressCallbacks(0.0f);

            // Low thread priority keeps the read from competing with frame work.
            var wwwFileRequest = new WWW(loadingAsset.RealPath.EscapeFilePathForWWW())
            {
                threadPriority = ThreadPriority.Low
            };

            // This is the progress of the request that has just started; no further updates arrive
            // until completion.
            loadingAsset.OnProgressCallbacks(wwwFileRequest.progress);

            yield return wwwFileRequest;

            // Removal comes before the callbacks, so a callback that requests the same path again
            // starts a new load.
            TryRemoveTask(loadingAsset.Path);

            // An error report or missing bytes ends in a WebException; in both cases progress is
            // forced to 1 first.
            if (!string.IsNullOrEmpty(wwwFileRequest.error))
            {
                loadingAsset.OnProgressCallbacks(1f);
                loadingAsset.OnCallbacks(
                    new ObjectLoadedEventArgs<object>(
                        new WebException(wwwFileRequest.error)
                    ));
            }
            else if (wwwFileRequest.bytes == null)
            {
                loadingAsset.OnProgressCallbacks(1f);
                var exception = new WebException(string.Format(
                    "Cant't load streaming asset by path: '{0}'",
                    loadingAsset.RealPath));
                loadingAsset.OnCallbacks(new ObjectLoadedEventArgs<object>(exception));
            }
            else
            {
                // The success result is the assetBundle of the response, not its raw bytes.
                loadingAsset.OnCallbacks(new ObjectLoadedEventArgs<object>(wwwFileRequest.assetBundle));
            }
        }

        /// <summary>
        /// Корутина загрузки ассета из встроенных ресурсов
        /// </summary>
        /// <param name="loadingAsset">Загружаемый ассет</param>
        private IEnumerator EmbeddedResourceLoadCoroutine(LoadingAsset loadingAsset)
        {
            loadingAsset.OnProgressCallbacks(0.0f);

            ResourceRequest loadRequest = Resources.LoadAsync(loadingAsset.RealPath, loadingAsset.AssetType);
            loadingAsset.OnProgressCallbacks(loadRequest.progress);

            yield return loadRequest;

            TryRemoveTask(loadingAsset.Path);

            // A null asset covers both a missing resource and one that does not match AssetType.
            if (loadRequest.asset == null)
            {
                var exception = new AssetLoadingException(
                    loadingAsset.RealPath,
                    string.Format("Cant't load embedded resource by path: '{0}'", loadingAsset.RealPath));
                loadingAsset.OnCallbacks(new ObjectLoadedEventArgs<object>(exception));
            }
            else
            {
                loadingAsset.OnCallbacks(new ObjectLoadedEventArgs<object>(loadRequest.asset));
            }
        }

        /// <summary>
        /// Загрузить ассет из AssetDatabase
        /// </summary>
        /// <param name="loadingAsset">Загружаемый ассет</param>
        private void LoadAssetDatabaseResource(LoadingAsset loadingAsset)
        {
            // Outside the editor this source always fails.
            loadingAsset.OnCallbacks(new ObjectLoadedEventArgs<object>(
                new AssetLoadingException(
                    loadingAsset.Path,
                    "Loading from asset database maybe called only in editor mode")
                ));
        }

        /// <summary>
        /// Попытаться удалить ассет из кэша на загрузку (если такой ассет есть в кэше)
        /// </summary>
        /// <param name="assetPath">Путь к файлу ассета</param>
        private void TryRemoveTask(string assetPath)
        {
            _tasks.Remove(assetPath);
        }

        #endregion
    }
}
