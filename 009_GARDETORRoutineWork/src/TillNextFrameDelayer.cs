/*
 * Queues actions and runs them together from one coroutine task that waits for WaitForEndOfFrame.
 * The first queued action starts the task, and later ones join the same batch until it runs. After
 * the batch runs, the list and the task reference are reset.
 */
using GARDETOR.RoutineWork.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GARDETOR.RoutineWork
{
    public class TillNextFrameDelayer
    {
        readonly List<Action> _actions;
        RoutineTask _coroutineTask;

        public TillNextFrameDelayer()
        {
            _actions = new List<Action>(2);
        }

        public void CallNextFrame(Action action)
        {
            _actions.Add(action);

            if (_coroutineTask == null)
            {
                _coroutineTask = RoutineManager.CreateCoroutineTask(IterateActions());
                _coroutineTask.Start();
            }
        }

        public void Dispose()
        {
            if (_coroutineTask != null)
            {
                _coroutineTask.Stop();
            }

            _actions.Clear();
        }

        IEnumerator IterateActions()
        {
            yield return new WaitForEndOfFrame();

            // Count is read on each pass, so actions queued by an action during this loop run in
            // the same batch. An exception is logged and the remaining actions still run.
            for (var i = 0; i < _actions.Count; i++)
            {
                try
                {
                    _actions[i].Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }

            _actions.Clear();
            _coroutineTask = null;
        }
    }
}
