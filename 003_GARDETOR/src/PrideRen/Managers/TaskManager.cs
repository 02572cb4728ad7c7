/*
 * Runs coroutines on a Unity object that persists across scenes, and defers each start to a
 * dispatcher queue that is drained whenever the MainUpdate event fires. Callers go through Shared,
 * post an IEnumerator, and can optionally get a callback once it completes.
 */
using PrideRen.EventModelUtils;
using System;
using System.Collections;
using UnityEngine;

namespace PrideRen.Managers
{
    public class TaskManager : MonoBehaviour
    {
        private static TaskManager _shared;

        /// <summary>
        /// Built lazily on first use; AddComponent runs Awake at once, so the MainUpdate
        /// subscription exists before any task is posted.
        /// </summary>
        public static TaskManager Shared
        {
            get
            {
                if (_shared == null)
                {
                    var go = new GameObject("TaskManager");
                    _shared = go.AddComponent<TaskManager>();
                    DontDestroyOnLoad(Shared);
                }
                return _shared;
            }
        }

        private PrideRen.Threading.Dispatcher mainThread = new PrideRen.Threading.Dispatcher();

        void Awake()
        {
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(mainThread.Update);
        }

        public void PostTask(IEnumerator task)
        {
            // The coroutine starts inside the queued action, so it begins on the next MainUpdate
            // rather than during this call.
            mainThread.PostTask(() => StartCoroutine(task));
        }

        public void PostTask(IEnumerator task, Action callback)
        {
            mainThread.PostTask(() => StartCoroutine(CallTask(task, callback)));
        }

        /// <summary>
        /// Completes only after the inner coroutine ends; callback may be null.
        /// </summary>
        IEnumerator CallTask(IEnumerator task, Action callback)
        {
            yield return StartCoroutine(task);
            callback?.Invoke();
        }
    }
}
