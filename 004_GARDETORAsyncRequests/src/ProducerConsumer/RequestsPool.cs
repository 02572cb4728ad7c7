/*
 * Tracks workers by key through pending, running and finished sets, next to a master set of all
 * workers and one group of user requests per key. The producer adds workers and user requests, and
 * a user request's main process calls TryMoveToPending, which raises PendingWorkerAdded. The
 * consumer takes workers with GetTopPending, moves them to running and, on finish, to finished;
 * ApplyFinished copies each finished worker into its users and drops the key everywhere. Most
 * methods take a shared lock, but the count and Has properties read without it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDETOR.AsyncRequests.Exceptions;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class RequestsPool<TKey> {
        private Dictionary<TKey, UserRequests<TKey>> _userRequestsGroups;
        /// <summary>
        /// A key stays here from AddWorker until ApplyFinished, Remove or ClearAll.
        /// </summary>
        private Dictionary<TKey, IAsyncRequest> _allWorkers;
        /// <summary>
        /// A key is in at most one of pending, running and finished: each move removes it from the
        /// previous set, and TryMoveToPending checks all three.
        /// </summary>
        private Dictionary<TKey, IAsyncRequest> _pendingWorkers;
        private Dictionary<TKey, IAsyncRequest> _runningWorkers;
        private Dictionary<TKey, IAsyncRequest> _finishedWorkers;

        internal string Name { get; set; }

        public int UserRequestGroupsCount { get { return _userRequestsGroups.Count; } }

        public int AllWorkersCount { get { return _allWorkers.Count; } }

        public int PendingCount { get { return _pendingWorkers.Count; } }

        public int RunningCount { get { return _runningWorkers.Count; } }

        public int FinishedCount { get { return _finishedWorkers.Count; } }

        public bool HasPending { get { return PendingCount > 0; } }

        public bool HasRunning { get { return RunningCount > 0; } }

        /// <summary>
        /// Raised inside the lock on whichever thread calls TryMoveToPending, so its handlers run
        /// while the lock is held.
        /// </summary>
        public event Action PendingWorkerAdded;

        private object _lock = new object();

        public RequestsPool() {
            _allWorkers = new Dictionary<TKey, IAsyncRequest>();
            _userRequestsGroups = new Dictionary<TKey, UserRequests<TKey>>();
            _pendingWorkers = new Dictionary<TKey, IAsyncRequest>();
            _runningWorkers = new Dictionary<TKey, IAsyncRequest>();
            _finishedWorkers = new Dictionary<TKey, IAsyncRequest>();
        }

        public List<TKey> GetPendingKeys() {
            lock (_lock) {
                return _pendingWorkers.Keys.ToList();
            }
        }

        public List<TKey> GetRunningKeys() {
            lock (_lock) {
                return _runningWorkers.Keys.ToList();
            }
        }

        /// <summary>
        /// The group is created on first use; adding the same request twice keeps one entry.
        /// </summary>
        public void AddUserRequest(TKey key, IAsyncRequest userRequest) {
            lock (_lock) {
                var list = GetOrCreateUserRequestsGroup(key);
                list.AddRequest(userRequest);
            }
        }

        /// <summary>
        /// The group is dropped with its last request; the worker stays. An unknown key does
        /// nothing.
        /// </summary>
        public void RemoveUserRequest(TKey key, IAsyncRequest userRequest) {
            lock (_lock) {
                UserRequests<TKey> list;
                if (_userRequestsGroups.TryGetValue(key, out list)) {
                    list.RemoveRequest(userRequest);
                    if (list.RequestCount == 0) {
                        _userRequestsGroups.Remove(key);
                    }
                }
            }
        }

        public bool HasWorker(TKey key) {
            lock (_lock) {
                return _allWorkers.ContainsKey(key);
            }
        }

        public bool FindWorker(TKey key, out IAsyncRequest worker) {
            lock (_lock) {
                return _allWorkers.TryGetValue(key, out worker);
            }
        }

        /// <summary>
        /// The first worker for a key is kept; later ones are ignored.
        /// </summary>
        public void AddWorker(TKey key, IAsyncRequest worker) {
            lock (_lock) {
                if (_allWorkers.ContainsKey(key)) {
                    return;
                }
                _allWorkers[key] = worker;
            }
        }

        /// <summary>
        /// Example: key "a" registered but idle goes to pending and raises the event; if "a" is
        /// already running or finished, the call does nothing.
        /// </summary>
        public void TryMoveToPending(TKey key) {
            lock (_lock) {
                if (!_allWorkers.ContainsKey(key)) {
                    // Also thrown after ApplyFinished, which removes the key from the master set.
                    throw new WorkerNotFoundException("Can't set worker to pending, because it wasn't registered. Key: " + key);
                }

                if (!_pendingWorkers.ContainsKey(key) && !_runningWorkers.ContainsKey(key) && !_finishedWorkers.ContainsKey(key)) {
                    _pendingWorkers[key] = _allWorkers[key];
                    OnPendingWorkerAdded();
                }
            }
        }

        /// <summary>
        /// Dictionary enumeration order is not specified, so the top entry is whichever comes
        /// first, not necessarily the oldest; when nothing is pending, returns null with the
        /// default key.
        /// </summary>
        public IAsyncRequest GetTopPending(out TKey key) {
            lock (_lock) {
                if (HasPending) {
                    foreach (var kvp in _pendingWorkers) {
                        key = kvp.Key;
                        return kvp.Value;
                    }
                }
                key = default(TKey);
                return null;
            }
        }

        /// <summary>
        /// Throws rather than returning false when the key is not pending.
        /// </summary>
        public void TryMoveToRunning(TKey key) {
            lock (_lock) {
                if (_pendingWorkers.ContainsKey(key)) {
                    _runningWorkers[key] = _pendingWorkers[key];
                    _pendingWorkers.Remove(key);
                    return;
                }
                throw new WorkerNotFoundException("Can't set worker to running, because it wasn't in pending. Key: " + key);
            }
        }

        /// <summary>
        /// Throws when the key is not running, including a second finish for the same key.
        /// </summary>
        public void TryMoveToFinished(TKey key) {
            lock (_lock) {
                if (_runningWorkers.ContainsKey(key)) {
                    var runningWorker = _runningWorkers[key];
                    _finishedWorkers[key] = runningWorker;
                    _runningWorkers.Remove(key);
                    return;
                }
                throw new WorkerNotFoundException("Can't set worker to finished, because it wasn't in running. Key: " + key);
            }
        }

        /// <summary>
        /// Drops the key from every set and its user group, with no callbacks to anyone.
        /// </summary>
        public void Remove(TKey key) {
            lock (_lock) {
                _userRequestsGroups.Remove(key);
                _allWorkers.Remove(key);
                _pendingWorkers.Remove(key);
                _runningWorkers.Remove(key);
                _finishedWorkers.Remove(key);
            }
        }

        public void ApplyFinished() {
            lock (_lock) {
                // Keys are copied because removing entries while enumerating the dictionary's own
                // key collection would throw.
                var copiedKeys = _finishedWorkers.Keys.ToArray();

                // Example: finished {a, b}: a's users get ApplyModel with worker a, then a leaves
                // the groups, the master set and finished; b follows. A finished key with no group
                // is still dropped.
                foreach (var key in copiedKeys) {
                    var worker = _finishedWorkers[key];
                    UserRequests<TKey> list;
                    if (_userRequestsGroups.TryGetValue(key, out list)) {
                        list.ApplyModel(worker);
                    }
                    _userRequestsGroups.Remove(key);
                    _allWorkers.Remove(key);
                    _finishedWorkers.Remove(key);
                }
            }
        }

        /// <summary>
        /// FindWorker takes the same lock again, which a Monitor lock allows on the same thread.
        /// </summary>
        public void AttachWorkerProgress(TKey key) {
            lock (_lock) {
                IAsyncRequest worker;
                if (FindWorker(key, out worker)) {
                    UserRequests<TKey> users;
                    if (_userRequestsGroups.TryGetValue(key, out users)) {
                        // The handler holds this group object, so requests added to the same group
                        // later also receive progress, called outside the pool lock.
                        worker.AddProgressValueChangedHandler(r => users.ChangeProgress(r.Progress));
                    }
                }
                else {
                    throw new WorkerNotFoundException("Can't find worker by key " + key);
                }
            }
        }

        /// <summary>
        /// Event subscribers are kept; only the sets are emptied.
        /// </summary>
        public void ClearAll() {
            lock (_lock) {
                _userRequestsGroups.Clear();
                _allWorkers.Clear();
                _pendingWorkers.Clear();
                _runningWorkers.Clear();
                _finishedWorkers.Clear();
            }
        }

        internal bool TryGetUsersRequestsGroup(TKey key, out UserRequests<TKey> userRequests) {
            lock (_lock) {
                return _userRequestsGroups.TryGetValue(key, out userRequests);
            }
        }

        private void OnPendingWorkerAdded() {
            if (PendingWorkerAdded != null) {
                PendingWorkerAdded();
            }
        }

        /// <summary>
        /// Callers must already hold the lock.
        /// </summary>
        private UserRequests<TKey> GetOrCreateUserRequestsGroup(TKey key) {
            UserRequests<TKey> list;
            if (!_userRequestsGroups.TryGetValue(key, out list)) {
                list = new UserRequests<TKey>(key);
                _userRequestsGroups[key] = list;
            }
            return list;
        }

    }
}
