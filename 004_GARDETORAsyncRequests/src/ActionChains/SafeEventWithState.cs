/*
 * Keeps handler chains keyed by an integer state mask, each one a SafeEvent created on the first
 * AddAction for that exact mask. ExecuteByState runs every chain whose key contains all bits of
 * the given state, so a chain added under All runs for any single state. RemoveAction only touches
 * the chain whose key equals the given mask. The exception handler passed in is also given to each
 * chain.
 */
using System;
using System.Collections.Generic;

namespace GARDETOR.AsyncRequests.ActionChains {
    internal class SafeEventWithState<T> {
        private readonly Action<Exception> _handler;

        /// <summary>
        /// Null until the first AddAction; Count, RemoveAction, ExecuteByState and Clear return
        /// early or do nothing while it is null.
        /// </summary>
        private Dictionary<int, SafeEvent<T>> _chains;

        public SafeEventWithState(Action<Exception> handler) {
            _handler = handler;
        }

        public int Count(AsyncRequestState state) {
            var result = 0;
            if (_chains == null) {
                return result;
            }
            var stateInt = (int)state;

            foreach (var actionsChain in _chains) {
                if (SuteByState(stateInt, actionsChain)) {
                    result += actionsChain.Value.Count;
                }
            }
            return result;
        }

        public void AddAction(Action<T> action, AsyncRequestState state) {
            if (_chains == null) {
                _chains = new Dictionary<int, SafeEvent<T>>();
            }
            var stateInt = (int)state;
            var chain = GetChain(stateInt);

            chain.AddAction(action);
        }

        /// <summary>
        /// Keys are compared for equality, not by mask, so an action added under Finished is not
        /// removed by the default All.
        /// </summary>
        public void RemoveAction(Action<T> action, AsyncRequestState state = AsyncRequestState.All) {
            if (_chains == null) {
                return;
            }
            var stateInt = (int)state;

            foreach (var actionsChain in _chains) {
                if (actionsChain.Key == stateInt) {
                    actionsChain.Value.RemoveAction(action);
                }
            }
        }

        public void ExecuteByState(AsyncRequestState state, T val) {
            if (_chains == null) {
                return;
            }
            try {
                var stateInt = (int)state;

                // Enumerates a copy of the entries, because a handler that adds an action under a
                // new state would otherwise change the dictionary mid-enumeration and make the
                // loop throw.
                foreach (var actionsChain in new List<KeyValuePair<int, SafeEvent<T>>>(_chains)) {
                    if (SuteByState(stateInt, actionsChain)) {
                        actionsChain.Value.ExecuteAll(val);
                    }
                }
            }
            catch (Exception ex) {
                if (_handler != null) {
                    _handler(ex);
                }
                else {
                    throw;
                }
            }
        }

        /// <summary>
        /// Example: key All (7) with state Finished (4) gives 7 &amp; 4 = 4, a match; key Pending
        /// (1) gives 0, no match. State None (0) matches every chain.
        /// </summary>
        private bool SuteByState(int state, KeyValuePair<int, SafeEvent<T>> actionsChain) {
            return (actionsChain.Key & state) == state;
        }

        private SafeEvent<T> GetChain(int state) {
            SafeEvent<T> result;

            // Repeated AddAction calls with the same mask append to one shared chain.
            if (!_chains.TryGetValue(state, out result)) {
                result = new SafeEvent<T>(_handler);

                _chains[state] = result;
            }
            return result;
        }

        public void Clear() {
            if (_chains != null) {
                _chains.Clear();
            }
        }
    }
}
