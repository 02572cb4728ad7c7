/*
 * Loads an asset from a local source chosen by LocalResourceType. That source is either Unity's
 * Resources folder through Resources.LoadAsync, or the streaming assets folder through a WWW
 * request whose result is taken as an asset bundle. Each load runs as a coroutine handed to the
 * CoroutineManager singleton and reports progress to the optional onProgress callback once per
 * frame. It ends with one onDone call carrying either the object or an exception. Argument errors
 * are thrown at once, before any coroutine starts, while load failures and the editor asset
 * database case come back only through onDone.
 */
using System;
using System.Collections;
using System.IO;
using PrideRen.ResourceSystem.Utils;
using ResourceSystem.Extensions;


namespace PrideRen.ResourceSystem
{
    internal class LocalResourceLoader
    {
        #region Consructors

        public LocalResourceLoader()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// An unknown enum value is reported through onDone rather than thrown, so onDone must be
        /// non-null even in that case.
        /// </summary>
        public void LoadResource(string assetPath, LocalResourceType localResourceType, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            switch (localResourceType)
            {
                case LocalResourceType.EmbeddedResource:
                    LoadEmbeddedResource(assetPath, type, onDone,onProgress);
                    break;
                case LocalResourceType.StreamingAssetResource:
                    LoadSreamingAssetResource(assetPath, type, onDone, onProgress);
                    break;
                case LocalResourceType.EditorAssetDatabase:
                    LoadAssetDatabaseResource(assetPath, type, onDone, onProgress);
                    break;
                default:
                    onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(new ArgumentException("Undefinded localResourceType: " + localResourceType)));
                    break;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The relative path is joined to the platform's streaming assets folder with Path.Combine
        /// before the coroutine starts.
        /// </summary>
        private void LoadSreamingAssetResource(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            CheckParams(assetPath, type, onDone);

            SingletonBehaviour<CoroutineManager>.Instance.StartCoroutineInMainThread(
                StreamingAssetsLoadCoroutine(
                    Path.Combine(UnityEngine.Application.streamingAssetsPath, assetPath),
                    type,
                    onDone,
                    onProgress));
        }

        private void LoadEmbeddedResource(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            CheckParams(assetPath, type, onDone);

            SingletonBehaviour<CoroutineManager>.Instance.StartCoroutineInMainThread(
                EmbeddedResourceLoadCoroutine(assetPath, type, onDone, onProgress));
        }

        /// <summary>
        /// Throws ArgumentNullException for a null or empty path, a null type or a null onDone;
        /// onProgress may be null.
        /// </summary>
        private static void CheckParams(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone)
        {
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
        }
        
        /// <summary>
        /// Lets every progress report skip a null callback.
        /// </summary>
        private static void OnProgress(Action<float> onProgress, float progress)
        {
            if (onProgress != null)
            {
                onProgress(progress);
            }
           
        }

        /// <summary>
        /// Progress is reported as 0, then as WWW's own progress each frame until the request is
        /// done. Errors are checked first: a non-empty error text, then missing bytes, and each
        /// reports progress 1 before calling onDone. On success onDone gets the request's
        /// assetBundle, and no final progress of 1 is sent on this path.
        /// </summary>
        private IEnumerator StreamingAssetsLoadCoroutine(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            OnProgress(onProgress,0f);
            // Escaping '%' keeps a literal percent sign in a file name from being read by WWW as
            // the start of an escape sequence.
            UnityEngine.WWW wwwFileRequest = new UnityEngine.WWW(assetPath.EscapeFilePathForWWW())
            {
                threadPriority = UnityEngine.ThreadPriority.Low
            };
         
            while (!wwwFileRequest.isDone)
            {
                OnProgress(onProgress, wwwFileRequest.progress);
                yield return null;
            }

            if (!string.IsNullOrEmpty(wwwFileRequest.error))
            {
                OnProgress(onProgress, 1f);
                onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(new Exception(wwwFileRequest.error)));
            }
            else if (wwwFileRequest.bytes == null)
            {
                OnProgress(onProgress,1f);
                Exception exception = new Exception(string.Format("Cant't load streaming asset by path: '{0}'", assetPath));
                onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(exception));
            }
            else
            {
                onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(wwwFileRequest.assetBundle));
            }
        }

        /// <summary>
        /// Resources.LoadAsync takes a path relative to a Resources folder, without the extension,
        /// and uses the type to filter the match. If the asset is still null after completion,
        /// nothing matched, and that becomes an exception passed to onDone.
        /// </summary>
        private IEnumerator EmbeddedResourceLoadCoroutine(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            OnProgress(onProgress,0f);
            UnityEngine.ResourceRequest loadRequest = UnityEngine.Resources.LoadAsync(assetPath, type);
             while (!loadRequest.isDone)
            {
                OnProgress(onProgress, loadRequest.progress);
                yield return null;
            }
            if (loadRequest.asset == null)
            {
                Exception exception = new Exception(string.Format("Cant't load embedded resource by path: '{0}'", assetPath));
                onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(exception));
            }
            else
            {
                onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(loadRequest.asset));
            }
        }

        /// <summary>
        /// Always answers with an error through onDone, whatever the arguments, and checks none of
        /// them.
        /// </summary>
        private void LoadAssetDatabaseResource(string assetPath, Type type, Action<ObjectLoadedEventArgs<UnityEngine.Object>> onDone, Action<float> onProgress)
        {
            onDone(new ObjectLoadedEventArgs<UnityEngine.Object>(new Exception("Loading from asset database maybe called only in editor mode")));
        }
        #endregion
    }
}
