/*
 * Wraps an existing BasicResourceRequest so callers get a typed view of it. The key, priority,
 * status, progress, done and cancel flags, events and internal callbacks all read and write the
 * wrapped request, so both objects show the same state. On top of that the wrapper adds typed
 * OnLoad and OnStep callbacks and the expected resource type. The memory variant adds a flag for
 * loading into memory.
 */
using System;

namespace PrideRen.ResourceSystem
{
    public abstract class TypedResourceRequest<T> : BasicResourceRequest, ITypedResourceRequest
    {
        /// <summary>
        /// BasicResourceRequest implementation, must have for additional properties
        /// new properies will be return request with <see cref="T"/> type
        /// </summary>
        internal BasicResourceRequest BasicResourceRequest { get; private set; }
        /// <summary>
        /// The base constructor also receives the wrapped key and priority, but the overridden
        /// members read the wrapped request from then on.
        /// </summary>
        internal TypedResourceRequest(BasicResourceRequest basicResourceRequest, Type resourceType)
            : base(basicResourceRequest.Key, basicResourceRequest.Priority)
        {
            BasicResourceRequest = basicResourceRequest;
            ResourceType = resourceType;
        }

        #region Events


        /// <summary>
        /// Atention: call this event from main thread
        /// </summary>
        public override event Action<ResourcesPriority> OnPriorityChanged
        {
            // Handlers are attached to the wrapped request, so they run whenever that request
            // raises the event. Removing one through either object detaches it.
            add { BasicResourceRequest.OnPriorityChanged += value; }
            remove { BasicResourceRequest.OnPriorityChanged -= value; }
        }
        /// <summary>
        /// Atention: call this event from main thread
        /// </summary>
        public override event Action<RequestStatus> OnRequestStatusChanged
        {
            add { BasicResourceRequest.OnRequestStatusChanged += value; }
            remove { BasicResourceRequest.OnRequestStatusChanged -= value; }
        }
        /// <summary>
        /// Atention: call this event from main thread
        /// </summary>
        public override event Action<float> OnProgressChanged
        {
            add { BasicResourceRequest.OnProgressChanged += value; }
            remove { BasicResourceRequest.OnProgressChanged -= value; }
        }
        #endregion

        #region Internal properties
        /// <summary>
        /// Atention: call this event from WORKER thread
        /// </summary>
        internal override Action<ResourceRequestEventArgs> OnInternalLoad
        {
            // Getting or setting the callback here is the same as doing so on the wrapped request,
            // so a loader that holds either object sees one callback.
            get { return BasicResourceRequest.OnInternalLoad; }
            set { BasicResourceRequest.OnInternalLoad = value; }
        }
        /// <summary>
        /// Atention: call this event from WORKER thread
        /// </summary>
        internal override Action<float> OnInternalStep
        {
            get { return BasicResourceRequest.OnInternalStep; }
            set { BasicResourceRequest.OnInternalStep = value; }
        }

        /// <summary>
        /// Key has only a getter here, so it always follows the wrapped request.
        /// </summary>
        public override string Key
        {
            get { return BasicResourceRequest.Key; }
        }

        public override ResourcesPriority Priority
        {
            get { return BasicResourceRequest.Priority; }
            set { BasicResourceRequest.Priority = value; }
        }

        public override RequestStatus RequestStatus
        {
            get { return BasicResourceRequest.RequestStatus; }
            internal set { BasicResourceRequest.RequestStatus = value; }
        }

        public override float Progress
        {
            get { return BasicResourceRequest.Progress; }
            internal set { BasicResourceRequest.Progress = value; }
        }

        public override bool IsDone
        {
            get { return BasicResourceRequest.IsDone; }
            internal set { BasicResourceRequest.IsDone = value; }
        }

        public override bool IsCanceled
        {
            get { return BasicResourceRequest.IsCanceled; }
        }

        #endregion

        public Action<ResourceLoadedEventArgs<T>> OnLoad { get; set; }
        public Action<ResourceLoadingProgressEventArgs> OnStep { get; set; }
        public Type ResourceType { get; private set; }

        /// <summary>
        /// Runs this object's own base Cancel, then clears OnLoad and OnStep so the typed callbacks
        /// are let go.
        /// </summary>
        public override void Cancel()
        {
            base.Cancel();
            OnLoad = null;
            OnStep = null;
        }

        #region IBaseRequest implementation

        /// <summary>
        /// Type checks and casts go to the wrapped request, so they answer for it rather than for
        /// this wrapper.
        /// </summary>
        internal override bool IsInstanceOf<T1>()
        {
            return BasicResourceRequest.IsInstanceOf<T1>();
        }

        internal override T1 As<T1>()
        {
            return BasicResourceRequest.As<T1>();
        }
        #endregion
    }

    public abstract class MemmoryTypedResourceRequest<T> : TypedResourceRequest<T>, IMemoryResourceRequest
    {
        /// <summary>
        /// LoadToMemory is fixed at construction.
        /// </summary>
        internal MemmoryTypedResourceRequest(BasicResourceRequest basicResourceRequest, Type resourceType, bool loadToMemory)
            : base(basicResourceRequest, resourceType)
        {
            LoadToMemory = loadToMemory;
        }
        public bool LoadToMemory { get; private set; }
    }
}
