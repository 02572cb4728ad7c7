/*
 * Provides four multicast callback lists for zero to three arguments, all with the same logic.
 * Subscribe lazily creates the list and appends to it. Unsubscribe removes one match or throws.
 * Clear drops the list. Dispatch runs a copy of the list in subscription order while hasListener
 * is set. There is no locking, so the calls are expected to come from a single thread.
 */
using System;
using System.Collections.Generic;

namespace PrideRen.Events
{
    public class EventDispatcher<ParamType1, ParamType2, ParamType3>
    {
        /// <summary>
        /// Mirrors the list size after each change; Dispatch does not read it.
        /// </summary>
        private int count;
        /// <summary>
        /// Set only while the list holds at least one callback, so Dispatch skips all work when the
        /// list is null or empty.
        /// </summary>
        private bool hasListener;
        private List<Action<ParamType1, ParamType2, ParamType3>> callbacks;
        /// <summary>
        /// Forwards += and -= to Subscribe and Unsubscribe, so both forms share the same list and
        /// rules.
        /// </summary>
        public event Action<ParamType1, ParamType2, ParamType3> Actions
        {
            add { Subscribe(value); }
            remove { Unsubscribe(value); }
        }

        /// <summary>
        /// Duplicates are allowed: a callback added twice runs twice on each Dispatch.
        /// </summary>
        public void Subscribe(Action<ParamType1, ParamType2, ParamType3> callback)
        {
            if (callbacks == null)
            {
                callbacks = new List<Action<ParamType1, ParamType2, ParamType3>>();
            }

            callbacks.Add(callback);
            ++count;
            hasListener = true;
        }

        /// <summary>
        /// Matching uses delegate equality, so the same method on the same target matches even
        /// through a new delegate instance. Only the first match is removed.
        /// </summary>
        public void Unsubscribe(Action<ParamType1, ParamType2, ParamType3> callback)
        {
            if (callbacks.Contains(callback))
            {
                callbacks.Remove(callback);
            }
            else
            {
                // Thrown when the callback is not in the list.
                throw new ArgumentOutOfRangeException("Failed to unsubscribe callback");
            }
            
            // Recounted from the list, so after adding A twice and removing it once, count is 1
            // and A still runs once per Dispatch.
            count = callbacks.Count;
            hasListener = count > 0;
        }

        public void Clear()
        {
            if (callbacks != null)
            {
                callbacks.Clear();
                // Dropping the list means the next Subscribe starts with a fresh one.
                callbacks = null;
                count = 0;
                hasListener = false;
            }
        }

        public void Dispatch(ParamType1 param1, ParamType2 param2, ParamType3 param3)
        {
            if (hasListener)
            {
                // One try wraps the whole loop, so the first callback that throws stops the rest
                // for that Dispatch, and the exception is only logged.
                try
                {
                    // Copying first lets callbacks subscribe or unsubscribe during Dispatch
                    // without changing this run; a change only counts from the next Dispatch.
                    var snapshot = callbacks.ToArray();
                    for (int i = 0; i < snapshot.Length; ++i)
                    {
                        snapshot[i](param1, param2, param3);
                    }
                }
                catch (Exception exception)
                {
                    Logger.DumpError(exception);
                }
            }
        }
    }

    /// <summary>
    /// Same logic as the three-argument version, for two arguments.
    /// </summary>
    public class EventDispatcher<ParamType1, ParamType2>
    {
        private int count;
        private bool hasListener;
        private List<Action<ParamType1, ParamType2>> callbacks;
        public event Action<ParamType1, ParamType2> Actions
        {
            add { Subscribe(value); }
            remove { Unsubscribe(value); }
        }

        public void Subscribe(Action<ParamType1, ParamType2> callback)
        {
            if (callbacks == null)
            {
                callbacks = new List<Action<ParamType1, ParamType2>>();
            }

            callbacks.Add(callback);
            ++count;
            hasListener = true;
        }

        public void Unsubscribe(Action<ParamType1, ParamType2> callback)
        {
            if (callbacks.Contains(callback))
            {
                callbacks.Remove(callback);
            }
            else
            {
                // Thrown when the callback is not subscribed, as in the other versions.
                throw new ArgumentOutOfRangeException("Failed to unsubscribe callback");
            }
            
            count = callbacks.Count;
            hasListener = count > 0;
        }

        public void Clear()
        {
            if (callbacks != null)
            {
                callbacks.Clear();
                callbacks = null;
                count = 0;
                hasListener = false;
            }
        }

        public void Dispatch(ParamType1 param1, ParamType2 param2)
        {
            if (hasListener)
            {
                try
                {
                    // Iterates a copy, so changes to the list made during dispatch take effect on
                    // the next call.
                    var snapshot = callbacks.ToArray();
                    for (int i = 0; i < snapshot.Length; ++i)
                    {
                        snapshot[i](param1, param2);
                    }
                }
                catch (Exception exception)
                {
                    Logger.DumpError(exception);
                }
            }
        }
    }

    /// <summary>
    /// Same logic for a single argument.
    /// </summary>
    public class EventDispatcher<ParamType>
    {
        private int count;
        private bool hasListener;
        private List<Action<ParamType>> callbacks;
        public event Action<ParamType> Actions
        {
            add { Subscribe(value); }
            remove { Unsubscribe(value); }
        }

        public void Subscribe(Action<ParamType> callback)
        {
            if (callbacks == null)
            {
                callbacks = new List<Action<ParamType>>();
            }

            callbacks.Add(callback);
            ++count;
            hasListener = true;
        }

        public void Unsubscribe(Action<ParamType> callback)
        {
            if (callbacks.Contains(callback))
            {
                callbacks.Remove(callback);
            }
            else
            {
                throw new ArgumentOutOfRangeException("Failed to unsubscribe callback");
            }
            
            // Recount after removal; hasListener turns false only when the last callback has been
            // removed.
            count = callbacks.Count;
            hasListener = count > 0;
        }

        public void Clear()
        {
            if (callbacks != null)
            {
                callbacks.Clear();
                callbacks = null;
                count = 0;
                hasListener = false;
            }
        }

        public void Dispatch(ParamType param)
        {
            if (hasListener)
            {
                try
                {
                    var snapshot = callbacks.ToArray();
                    for (int i = 0; i < snapshot.Length; ++i)
                    {
                        snapshot[i](param);
                    }
                }
                catch (Exception exception)
                {
                    Logger.DumpError(exception);
                }
            }
        }
    }

    /// <summary>
    /// Same logic for callbacks that take no arguments.
    /// </summary>
    public class EventDispatcher
    {
        private int count;
        private bool hasListener;
        private List<Action> callbacks;
        public event Action Actions
        {
            add { Subscribe(value); }
            remove { Unsubscribe(value); }
        }

        public void Subscribe(Action callback)
        {
            if (callbacks == null)
            {
                callbacks = new List<Action>();
            }

            callbacks.Add(callback);
            ++count;
            hasListener = true;
        }

        public void Unsubscribe(Action callback)
        {
            if (callbacks.Contains(callback))
            {
                callbacks.Remove(callback);
            }
            else
            {
                throw new ArgumentOutOfRangeException("Failed to unsubscribe callback");
            }
            
            count = callbacks.Count;
            hasListener = count > 0;
        }

        public void Clear()
        {
            if (callbacks != null)
            {
                callbacks.Clear();
                callbacks = null;
                count = 0;
                hasListener = false;
            }
        }

        /// <summary>
        /// Does nothing when no callback is subscribed, including after Clear.
        /// </summary>
        public void Dispatch()
        {
            if (hasListener)
            {
                try
                {
                    var snapshot = callbacks.ToArray();
                    for (int i = 0; i < snapshot.Length; ++i)
                    {
                        snapshot[i]();
                    }
                }
                catch (Exception exception)
                {
                    // Callbacks after the one that threw do not run for this Dispatch.
                    Logger.DumpError(exception);
                }
            }
        }
    }
}
