/*
 * Wraps an existing request behind a typed front. Every overridden property, the priority event
 * and the type tests read and write through to the wrapped request, so several wrappers over one
 * request share its state. Only OnLoad and OnStep belong to the wrapper itself, giving each holder
 * its own typed callbacks. Cancel marks the shared request canceled but clears only this wrapper's
 * callbacks.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public class ResourceRequest<T> : InnerResourceRequest
    {
        #region Properties
        internal override Action<ResourceRequestEventArgs> OnInternalLoad
        {
            get
            {
                return this.InnerResourceRequest.OnInternalLoad;
            }

            set
            {
                this.InnerResourceRequest.OnInternalLoad = value;
            }
        }

        internal override Action<float> OnInternalStep
        {
            get
            {
                return this.InnerResourceRequest.OnInternalStep;
            }

            set
            {
                this.InnerResourceRequest.OnInternalStep = value;
            }
        }

        public override string Key
        {
            get
            {
                return this.InnerResourceRequest.Key;
            }
        }

        public override Type ResourceType
        {
            get
            {
                return this.InnerResourceRequest.ResourceType;
            }
        }

        public override ResourcesPriority Priority
        {
            get
            {
                return this.InnerResourceRequest.Priority;
            }

            set
            {
                this.InnerResourceRequest.Priority = value;
            }
        }

        public override event Action<ResourcesPriority> OnPriorityChanged
        {
            add
            {
                this.InnerResourceRequest.OnPriorityChanged += value;
            }

            remove
            {
                this.InnerResourceRequest.OnPriorityChanged -= value;
            }
        }

        public override bool LoadToMemory
        {
            get
            {
                return this.InnerResourceRequest.LoadToMemory;
            }
        }

        public override bool IsDone
        {
            get
            {
                return this.InnerResourceRequest.IsDone;
            }

            internal set
            {
                this.InnerResourceRequest.IsDone = value;
            }
        }

        public override bool IsCanceled
        {
            get
            {
                return this.InnerResourceRequest.IsCanceled;
            }

            internal set
            {
                this.InnerResourceRequest.IsCanceled = value;
            }
        }

        /// <summary>
        /// Per-wrapper typed callbacks; unlike the internal ones above, they are not forwarded to
        /// the wrapped request.
        /// </summary>
        public Action<ResourceLoadedEventArgs<T>> OnLoad { get; set; }

        public Action<ResourceLoadingProgressEventArgs> OnStep { get; set; }

        internal InnerResourceRequest InnerResourceRequest { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Reads the wrapped request before storing it, so a null argument throws here. The base
        /// constructor stores its own copies of key, type and memory flag, but the overridden
        /// getters return the wrapped request's values instead.
        /// </summary>
        public ResourceRequest(InnerResourceRequest innerResourceRequest)
            : base(innerResourceRequest.Key, innerResourceRequest.ResourceType, innerResourceRequest.LoadToMemory)
        {
            this.InnerResourceRequest = innerResourceRequest;
            this.Priority = innerResourceRequest.Priority;
        }
        #endregion

        #region Methods
        public void Cancel()
        {
            // Goes through the override, so the wrapped request and every wrapper over it report
            // IsCanceled; the two callbacks below are cleared on this wrapper only.
            this.IsCanceled = true;
            this.OnLoad = null;
            this.OnStep = null;
        }

        internal override bool IsInstanceOf<T1>()
        {
            // Tests the wrapped request's type, not this wrapper's, so wrapping does not hide the
            // concrete request class.
            return this.InnerResourceRequest.IsInstanceOf<T1>();
        }

        internal override T1 As<T1>()
        {
            return this.InnerResourceRequest.As<T1>();
        }
        #endregion
    }
}
