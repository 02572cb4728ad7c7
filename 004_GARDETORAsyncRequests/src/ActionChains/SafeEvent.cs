using System;
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests.ActionChains {
    /// <summary>
    /// Holds a list of handlers run in order by ExecuteAll. Add, remove and ExecuteAll's copy of
    /// the list take a lock; Count and Clear do not.
    /// </summary>
    public class SafeEvent<T>
    {
        private readonly object padLock = new object();

        public event Action<T> Event
        {
            add
            {
                lock (padLock)
                {
                    _event.Add(value);
                }
            }
            remove
            {
                lock (padLock)
                {
                    _event.Remove(value);
                }
            }
        }

        private Action<Exception> _handler;

        private readonly List<Action<T>> _event;

        public SafeEvent(Action<Exception> handler)
        {
            _handler = handler;
            _event = new List<Action<T>>(2);
        }

        public int Count
        {
            get { return _event.Count; }
        }

        /// <summary>
        /// A throwing handler goes to the exception handler and the loop goes on with the next one.
        /// With no handler set, the exception escapes and later handlers are skipped.
        /// </summary>
        public void ExecuteAll(T data)
        {
            List<Action<T>> handlers;
            lock (padLock) { handlers = new List<Action<T>>(_event); }

            // The loop runs over a copy, so a handler added or removed during it does not change
            // this pass.
            for (int i = 0, length = handlers.Count; i < length; i++)
            {
                try
                {
                    handlers[i](data);
                }
                catch (Exception ex)
                {
                    if (_handler != null)
                    {
                        _handler(ex);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
        }

        public void AddAction(Action<T> action)
        {
            Event += action;
        }

        public void RemoveAction(Action<T> action)
        {
            Event -= action;
        }

        public void Clear()
        {
            _event.Clear();
        }
    }
}
