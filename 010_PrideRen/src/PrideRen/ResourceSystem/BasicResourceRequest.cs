/*
 * Holds the shared state of a resource request: key, priority, status, progress, completion and
 * cancellation. Setters for priority, status and progress raise matching events. Priority and
 * status fire only when the value actually changes, while progress fires on every assignment.
 * Setting IsDone forces the status to Finished, and Cancel sets Canceled before raising OnCancel.
 */
using System;

namespace PrideRen.ResourceSystem {
    public abstract class BasicResourceRequest {

        private ResourcesPriority _priority = ResourcesPriority.Normal;
        private RequestStatus _requestStatus;
        private float _progress = 0.0f;
        private bool _isDone = false;

        internal BasicResourceRequest(string key, ResourcesPriority priority) {
            Key = key;
            _priority = priority;
            // Every request starts Queued; the field is set directly, so no status event fires
            // during construction.
            _requestStatus = RequestStatus.Queued;
        }

        public virtual string Key { get; private set; }

        public virtual ResourcesPriority Priority {
            get {
                return _priority;
            }

            set {
                if (_priority != value) {
                    _priority = value;

                    if (OnPriorityChanged != null) {
                        OnPriorityChanged(_priority);
                    }
                }
            }
        }

        public virtual RequestStatus RequestStatus {
            get {
                return _requestStatus;
            }

            internal set {
                if (_requestStatus != value) {
                    _requestStatus = value;

                    if (OnRequestStatusChanged != null) {
                        OnRequestStatusChanged(_requestStatus);
                    }
                }
            }
        }

        public virtual float Progress {
            get {
                return _progress;
            }

            internal set {
                _progress = value;

                if (OnProgressChanged != null) {
                    OnProgressChanged(_progress);
                }
            }
        }

        public virtual bool IsDone {
            get {
                return _isDone;
            }

            internal set {
                _isDone = value;

                // Status becomes Finished even when IsDone is set to false.
                RequestStatus = RequestStatus.Finished;
            }
        }

        public virtual bool IsCanceled { get; private set; }

        public virtual event Action<ResourcesPriority> OnPriorityChanged;

        public virtual event Action<RequestStatus> OnRequestStatusChanged;

        public virtual event Action<float> OnProgressChanged;

        public virtual event Action OnCancel;

        /// <summary>
        /// Settable internal callbacks, separate from the public events above.
        /// </summary>
        internal virtual Action<ResourceRequestEventArgs> OnInternalLoad { get; set; }
        internal virtual Action<float> OnInternalStep { get; set; }

        public virtual void Cancel() {
            // Status changes first, so OnRequestStatusChanged handlers still see IsCanceled as
            // false.
            RequestStatus = RequestStatus.Canceled;
            IsCanceled = true;

            if (OnCancel != null) {
                OnCancel();
            }
        }

        internal virtual bool IsInstanceOf<T>() {
            return this is T;
        }

        /// <summary>
        /// Checked downcast that returns this as T, or throws InvalidCastException when the request
        /// is not a T.
        /// </summary>
        internal virtual T As<T>() where T : BasicResourceRequest {
            if (IsInstanceOf<T>()) {
                return this as T;
            } else {
                throw new InvalidCastException();
            }
        }
    }
}
