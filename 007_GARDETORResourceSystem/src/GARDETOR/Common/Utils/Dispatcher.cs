/*
 * Actions sit in one static, locked queue shared by every instance; the object survives scene
 * loads, and each Update copies and empties the queue under the lock, then runs the copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GARDETOR.Common.Utils
{
    /// <summary>
    /// Runs actions queued from any thread on the main thread, in order, at its next Update.
    /// </summary>
    public class Dispatcher : MonoBehaviour
    {
        private static readonly Queue<Action> Actions = new Queue<Action>();

        public static void Dispatch(Action action)
        {
            lock (Actions)
            {
                Actions.Enqueue(action);
            }
        }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            Action[] actions;
            lock (Actions)
            {
                // Running the copy outside the lock keeps other threads from waiting on the
                // actions; anything queued meanwhile runs at the next Update.
                actions = Actions.ToArray();
                Actions.Clear();
            }
            foreach (var action in actions)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
