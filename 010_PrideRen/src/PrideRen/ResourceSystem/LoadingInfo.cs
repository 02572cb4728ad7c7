/*
 * Holds the list of completion callbacks waiting on one asynchronous load; more callers can be
 * appended to OnLoaded before the load completes. Complete calls them in order with the result and
 * then empties the list. AssetLoadingInfo builds on the two-argument form, adding the asset, its
 * bundle and a progress callback.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.ResourceSystem
{
    /// <summary>
    /// store onDone async loading request per one request
    /// </summary>
    internal class LoadingInfo<T>
    {
        public List<Action<T>> OnLoaded = new List<Action<T>>();

        public LoadingInfo(Action<T> onLoaded)
        {
            OnLoaded.Add((onLoaded));
        }
         
        /// <summary>
        /// The count is read once, so callbacks appended while Complete runs are not called in this
        /// pass and are then removed by Clear. Null entries, such as a null passed to the
        /// constructor, are skipped.
        /// </summary>
        public void Complete(T args)
        {
            int length = OnLoaded.Count;
            for (int i = 0; i < length; i++)
            {
                Action<T> onLoaded = OnLoaded[i];
                if (onLoaded != null)
                {
                    onLoaded(args);
                }
            }


            OnLoaded.Clear();
        }
    }

    internal class LoadingInfo<T, U>
    {
        public List<Action<T, U>> OnLoaded = new List<Action<T, U>>();

        public LoadingInfo(Action<T, U> onLoaded)
        {
            OnLoaded.Add((onLoaded));
        }

        /// <summary>
        /// Follows the same rules as the one-argument Complete.
        /// </summary>
        public void Complete(T arg1, U arg2)
        {
            int length = OnLoaded.Count;
            for (int i = 0; i < length; i++)
            {
                Action<T, U> onLoaded = OnLoaded[i];
                if (onLoaded != null)
                {
                    onLoaded(arg1, arg2);
                }
            }


            OnLoaded.Clear();
        }

    }

    internal class AssetLoadingInfo : LoadingInfo<AssetInfo, UnityEngine.Object>
    {
        public AssetLoadingInfo(AssetInfo assetInfo, UnityEngine.AssetBundle assetBundle, Action<AssetInfo, UnityEngine.Object> onDone, Action<float> onProgress)
            : base(onDone)
        {
            AssetInfo = assetInfo;
            AssetBundle = assetBundle;
            OnProgress = onProgress;
        }

        public AssetInfo AssetInfo { get; set; }
        public UnityEngine.AssetBundle AssetBundle { get; set; }
        public Action<float> OnProgress { get; set; }
    }
}
