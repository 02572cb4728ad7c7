/*
 * Ties a request to an initializer and a result callback, all three checked for null at
 * construction. Cancellation and completion are plain flags for other code to read; this class
 * neither runs the request nor calls the callback.
 */
using System;
using PrideRen.ResourceSystem;
using UnityEngine;

namespace ResourceSystem.InstantiateSystem
{
    public class InstantiateRequestHandle
    {
        public GameObjectRequest Request { get; private set; }
        public IGameObjectInitializer Initializer { get; set; }
        public Action<ObjectLoadedEventArgs<GameObject>> Callback { get; set; }

        public virtual bool IsCanceled { get; private set; }

        public virtual bool IsCompleted { get; internal set; }

        public InstantiateRequestHandle(GameObjectRequest request, IGameObjectInitializer initializer, Action<ObjectLoadedEventArgs<GameObject>> callback)
        {
            if(request == null)
                throw new ArgumentNullException("request");
            if (initializer == null)
                throw new ArgumentNullException("initializer");
            if (callback == null)
                throw new ArgumentNullException("callback");

            Request = request;
            Initializer = initializer;
            Callback = callback;
        }

        /// <summary>
        /// Only sets the flag, and nothing here resets it, so a cancel cannot be undone.
        /// </summary>
        public void Cancel()
        {
            IsCanceled = true;
        }
    }
}
