/*
 * Wraps an ElmenexLogger as a module. Init first initializes the wrapped logger and, only if that
 * succeeds, creates a GameObject carrying an ElmenexLoggerHost and records the calling thread on
 * it, so the host can later check that Init ran on the same thread as its Start. Dispose releases
 * the logger and destroys the host object.
 */
using System;
using System.Threading;

using UnityEngine;

namespace PrideRen.LoggingModule.ElmenexLogging
{
    public class ElmenexLoggerForUnity : PrideRen.IModule, IDisposable
    {
        private ElmenexLogger _deLogger = null;
        public ElmenexLoggerHost Host {get; private set;}

        public ElmenexLoggerForUnity(ElmenexLogger deLogger)
        {
            _deLogger = deLogger;
            if (_deLogger == null)
            {
                throw new System.Exception("ElmenexLoggerForUnity() deLogger is null!");
            }
        }


        public bool Init()
        {
            if (!_deLogger.Init()) //deLogger может быть уже проинициализиривался, повторная не повредим
            {
                return false;
            }

            GameObject go = new GameObject(typeof(ElmenexLoggerHost).Name);
            Host = go.AddComponent<ElmenexLoggerHost>();
            Host.SetInitThread(Thread.CurrentThread.ManagedThreadId, GetType());

            return true;
        }


        public void Dispose()
        {
            if (_deLogger != null)
            {
                _deLogger.Dispose();
                // Nulling both references makes a second Dispose call skip the dispose and destroy
                // steps.
                _deLogger = null;
            }

            if (Host != null)
            {
                GameObject.Destroy(Host.gameObject);
                Host = null;
            }
        }
    }

}
