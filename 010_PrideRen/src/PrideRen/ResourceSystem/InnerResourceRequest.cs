/*
 * Describes one pending resource load: the key and resource type it targets, whether the result is
 * to be kept in memory, its priority and its done or canceled state, plus internal load and step
 * callbacks. Subclasses build on it; the done and canceled flags can only be set from inside the
 * assembly, while the priority is publicly settable.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public abstract class InnerResourceRequest
    {
        #region Fields
        /// <summary>
        /// Backing delegate for OnPriorityChanged; the explicit virtual accessors let a subclass
        /// redirect subscriptions elsewhere.
        /// </summary>
        private event Action<ResourcesPriority> _onPriorityChanged;
        #endregion

        #region Properties
        internal virtual Action<ResourceRequestEventArgs> OnInternalLoad { get; set; }

        internal virtual Action<float> OnInternalStep { get; set; }

        public virtual string Key { get; private set; }

        public virtual Type ResourceType { get; private set; }

        public virtual ResourcesPriority Priority { get; set; }

        public virtual event Action<ResourcesPriority> OnPriorityChanged
        {
            add
            {
                this._onPriorityChanged += value;
            }

            remove
            {
                this._onPriorityChanged -= value;
            }
        }

        public virtual bool LoadToMemory { get; private set; }

        public virtual bool IsDone { get; internal set; }

        public virtual bool IsCanceled { get; internal set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the three-argument constructor first, so Priority is assigned after key, type
        /// and memory flag.
        /// </summary>
        protected InnerResourceRequest(string key, Type resourceType, bool loadToMemory, ResourcesPriority priority)
            : this(key, resourceType, loadToMemory)
        {
            this.Priority = priority;
        }

        protected InnerResourceRequest(string key, Type resourceType, bool loadToMemory)
        {
            this.LoadToMemory = loadToMemory;
            this.Key = key;
            this.ResourceType = resourceType;
        }
        #endregion

        #region Methods
        internal virtual bool IsInstanceOf<T>()
        {
            return this is T;
        }

        internal virtual T As<T>() where T : InnerResourceRequest
        {
            if (this.IsInstanceOf<T>())
            {
                return this as T;
            }
            else
            {
                // Reached when the request's concrete type is not T.
                throw new InvalidCastException();
            }
        }
        #endregion
    }
}
