/*
 * Singleton MonoBehaviour that lets other threads hand work to Unity's main thread: Dispatch
 * queues actions, StartCoroutineInMainThread queues coroutines, and LateUpdate drains both each
 * frame. The Request methods pass straight to MonoBehaviour's coroutine calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrideRen.ResourceSystem.Utils;
using UnityEngine;

namespace PrideRen.ResourceSystem.Utils
{
    public class CoroutineManager : SingletonBehaviour<CoroutineManager>
    {
        private Queue<IEnumerator> _routineQueue = new Queue<IEnumerator>();
        private Queue<Action> _actionQueue = new Queue<Action>();

        public Coroutine StartCoroutineRequest(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }

        public void StartCoroutineInMainThread(IEnumerator routine)
        {
            lock (_routineQueue)
            {
                _routineQueue.Enqueue(routine);
            }
        }

        public void Dispatch(Action action)
        {
            if (action == null)
                return;

            lock (_actionQueue)
            {
                _actionQueue.Enqueue(action);
            }
        }

        public void StopAllCoroutinesRequest()
        {
            StopAllCoroutines();
        }

        public void StopCoroutineRequest(IEnumerator routine)
        {
            StopCoroutine(routine);
        }

        public void StopCoroutineRequest(Coroutine routine)
        {
            StopCoroutine(routine);
        }

        public void MakePersistent()
        {
            _isPersistant = true;
            PersistantCheck();
        }

        protected void LateUpdate()
        {
            // The counts are read without the locks as a quick early exit; anything queued after
            // this check waits for the next frame.
            if (_actionQueue.Count == 0 && _routineQueue.Count == 0)
                return;

            // Actions run before queued coroutines start. The lock is held while they run, so an
            // action that calls Dispatch re-enters it on the same thread, and the new action runs
            // in this same loop.
            lock (_actionQueue)
            {
                while (_actionQueue.Count > 0)
                {
                    _actionQueue.Dequeue().Invoke();
                }
            }

            lock (_routineQueue)
            {
                while (_routineQueue.Count > 0)
                {
                    StartCoroutine(_routineQueue.Dequeue());
                }
            }
        }
    }
}
