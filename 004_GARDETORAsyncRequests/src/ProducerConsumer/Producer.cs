/*
 * Registers requests in the shared pool: each key has one worker, created or taken on first use,
 * and any number of user requests grouped under it. Every user request's main process moves the
 * key's worker to pending, and its cancel process removes only that user request from its group.
 * Each Produce overload returns the user request, not the worker.
 */
using System;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class Producer<TKey> {
        private RequestsPool<TKey> _requestsPool;

        internal string Name { get; set; }

        public Producer(RequestsPool<TKey> requestsPool) {
            _requestsPool = requestsPool;
        }

        /// <summary>
        /// When the key already has a worker, the given worker is not added and the pool keeps the
        /// existing one.
        /// </summary>
        public IAsyncRequest Produce(TKey key, IAsyncRequest user, IAsyncRequest worker) {
            RegisterWorker(key, worker);
            RegisterUserRequest(key, user, worker);

            return user;
        }

        /// <summary>
        /// The user request is created on every call; the worker is created only when the key has
        /// none.
        /// </summary>
        public IAsyncRequest Produce(TKey key, Func<IAsyncRequest> userRequestCreator, Func<IAsyncRequest> workerCreator) {
            var user = userRequestCreator();
            return Produce(key, user, workerCreator);
        }

        public IAsyncRequest Produce(TKey key, IAsyncRequest user, Func<IAsyncRequest> workerCreator) {
            var worker = RegisterWorker(key, workerCreator);
            RegisterUserRequest(key, user, worker);

            return user;
        }

        public IAsyncRequest<TRequestResult> Produce<TRequestResult>(TKey key, Func<IAsyncRequest<TRequestResult>> userRequestCreator, Func<IAsyncRequest<TRequestResult>> workerCreator) {
            var user = userRequestCreator();
            return Produce(key, user, workerCreator);
        }

        public IAsyncRequest<TRequestResult> Produce<TRequestResult>(TKey key, IAsyncRequest<TRequestResult> user, Func<IAsyncRequest<TRequestResult>> workerCreator) {
            var worker = RegisterWorker(key, workerCreator);
            RegisterUserRequest(key, user, worker);

            return user;
        }

        private IAsyncRequest RegisterWorker(TKey key, Func<IAsyncRequest> workerCreator) {
            IAsyncRequest worker;
            // Example: two Produce calls for key "a" in turn create one worker; the second finds
            // it and skips workerCreator.
            if (!_requestsPool.FindWorker(key, out worker)) {
                worker = workerCreator();
                _requestsPool.AddWorker(key, worker);
            }
            return worker;
        }

        private IAsyncRequest RegisterWorker<TRequestResult>(TKey key, Func<IAsyncRequest<TRequestResult>> workerCreator) {
            IAsyncRequest worker;
            if (!_requestsPool.FindWorker(key, out worker)) {
                worker = workerCreator();
                _requestsPool.AddWorker(key, worker);
            }
            return worker;
        }

        private IAsyncRequest RegisterWorker(TKey key, IAsyncRequest worker) {
            if (!_requestsPool.HasWorker(key)) {
                _requestsPool.AddWorker(key, worker);
            }
            return worker;
        }

        private void RegisterUserRequest(TKey key, IAsyncRequest userRequest, IAsyncRequest worker) {
            _requestsPool.AddUserRequest(key, userRequest);
            // Starting several user requests of one key moves the worker to pending once, since
            // TryMoveToPending ignores a key already pending, running or finished.
            userRequest.SetMainProcess(r => _requestsPool.TryMoveToPending(key));
            // Cancel drops only this user request; the worker stays in the pool.
            userRequest.SetCancelProcess(r => _requestsPool.RemoveUserRequest(key, userRequest));
        }
    }
}
