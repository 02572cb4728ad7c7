using System;

namespace PrideRen.ResourceSystem.InitializeSystem
{
    /// <summary>
    /// Tracks one AssetRequest through initialization. Subclasses define how the initializer and
    /// callback are invoked.
    /// </summary>
    public abstract class InitializeRequestHandle
    {
        /// <summary>
        /// Asset request
        /// </summary>
        public AssetRequest Request { get; protected set; }

        /// <summary>
        /// Initializer that is used to initialize request
        /// </summary>
        public virtual IAssetInitializer<object> Initializer { get; set; }

        /// <summary>
        /// Request load complete callback
        /// </summary>
        public virtual Action<ObjectLoadedEventArgs<object>> Callback { get; set; }

        /// <summary>
        /// True if InitializeHandle is canceled, false otherwise
        /// </summary>
        public bool IsCanceled { get; private set; }
        /// <summary>
        /// True if Initialization completed: so request is fulfilled and asset was initialized
        /// </summary>
        public virtual bool IsCompleted { get; internal set; }

        /// <summary>
        /// Internal constructor: only types in this assembly can derive.
        /// </summary>
        internal InitializeRequestHandle()
        {
        }

        /// <summary>
        /// Send cancel request
        /// </summary>
        public void Cancel()
        {
            // Only sets the flag. It is never cleared here, and repeated calls change nothing
            // further.
            IsCanceled = true;
        }

        /// <summary>
        /// invoke intitialize operation on asset
        /// </summary>
        internal abstract void InvokeInitializer(object asset);
        /// <summary>
        /// Invoke initialize callback
        /// </summary>
        internal abstract void InvokeCallback(ObjectLoadedEventArgs<object> callbackParams);
    }
}
