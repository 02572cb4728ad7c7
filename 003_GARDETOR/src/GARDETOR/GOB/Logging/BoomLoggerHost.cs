using System;
using UnityEngine;
using System.Threading;

namespace GARDETOR.GOB.Logging
{
    /// <summary>
    /// Unity host for the logger
    /// </summary>
    public partial class BoomLoggerHost : PrideRen.LoggingModule.ElmenexLogging.ElmenexLoggerHost
    {
        private int initThreadId = -100;
        private Type initiatorType;

        private volatile bool locked;

        public virtual void Awake()
        {
            // Keep alive
            DontDestroyOnLoad(gameObject);

            // The handler is attached for the host's whole lifetime. Because of DontDestroyOnLoad
            // that lifetime spans scene loads.
            Application.logMessageReceivedThreaded += LogAction;
        }

        public virtual void Start()
        {
            // Ensure that the initialization has taken place in the same thread as the logger
            // since calling into unity API has to be called from the main init thread.

            if (Thread.CurrentThread.ManagedThreadId != this.initThreadId)
            {
                throw new Exception(string.Format("<{0}>.Init() called in wrong thread! (id={1}). It must be called from Main thread", this.initiatorType, this.initThreadId));
            }
        }

        /// <summary>
        /// Must run before Start, in the same frame that AddComponent is called, or the thread
        /// check fails.
        /// </summary>
        public void SetInitThread(int initThreadId, Type initiatorType)
        {
            this.initThreadId = initThreadId;
            this.initiatorType = initiatorType;
        }
    }
}
