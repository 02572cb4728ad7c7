/*
 * Forwards each message Unity reports through Application.logMessageReceivedThreaded into Logs,
 * mapping Unity log types to LoggerLevel values. The host subscribes in Awake, unsubscribes in
 * OnDestroy and is kept across scene loads. SetInitThread must be called before Start runs, or
 * Start throws.
 */
using System;
using System.Threading;

using UnityEngine;

namespace PrideRen.LoggingModule.ElmenexLogging
{
    public class ElmenexLoggerHost : MonoBehaviour
    {
        private int initThreadId = -100; //exception guard for wrong initialization thread. -100 to detect Awake before LoggerForUnity.Init()
        private Type initiatorType = null;

        /// <summary>
        /// Set while a message is being forwarded, so a log raised inside Logs.Add is dropped
        /// instead of recursing into LogAction; messages arriving from any thread while it is set
        /// are dropped as well.
        /// </summary>
        private volatile bool locked = false;

        public virtual void Awake()
        {   
            DontDestroyOnLoad(gameObject);

            Application.logMessageReceivedThreaded += LogAction;
        }
        public virtual void Start()
        {
            // Start runs on the main thread, so a mismatch means Init ran on another thread. If
            // SetInitThread was never called, the id stays -100, which matches no managed thread,
            // so this throws too.
            if (Thread.CurrentThread.ManagedThreadId != initThreadId)
            {
                throw new Exception(string.Format("<{0}>.Init() called in wrong thread! (id={1}). It must be called from Main thread", initiatorType, initThreadId));
            }
        }

        public virtual void OnDestroy()
        {
            Application.logMessageReceivedThreaded -= LogAction;
        }

        public void SetInitThread(int initThreadId, Type initiatorType)
        {
            this.initThreadId = initThreadId;
            this.initiatorType = initiatorType;
        }

        protected void LogAction(string condition, string stackTrace, UnityEngine.LogType type)
        {
            if (locked)
            {
                return;
            }
            try
            {
                locked = true;

                switch (type)
                {
                    // Errors, asserts and exceptions keep their stack trace; warnings and plain
                    // logs pass only the message.
                    case UnityEngine.LogType.Error:
                    case UnityEngine.LogType.Assert:
                        {
                            Logs.Add(condition, stackTrace, LoggerLevel.UNITY_ERROR);
                            break;
                        }
                    case UnityEngine.LogType.Warning:
                        {
                            Logs.Add(condition, LoggerLevel.UNITY_WARNING);
                            break;
                        }
                    case UnityEngine.LogType.Log:
                        {
                            Logs.Add(condition, LoggerLevel.UNITY_LOG);
                            break;
                        }
                    case UnityEngine.LogType.Exception:
                        {
                            Logs.Add(condition, stackTrace, LoggerLevel.UNITY_ERROR);
                            break;
                        }
                }

            }
            finally
            {
                locked = false;
            }
        }
    }
}
