/*
 * Wires one RequestsPool to a Producer and a Consumer and is the public entry point for
 * registering requests by key. The pool, producer and consumer take the controller's name with a
 * suffix. RegisterRequest overloads forward to the producer unchanged, and Shutdown clears the
 * pool before stopping the consumer's provider.
 */
using System;
using System.Text;
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class ProducerConsumerController<TKey> : ProducerConsumerControllerBase {
        private Producer<TKey> _producer;
        private Consumer<TKey> _consumer;

        public RequestsPool<TKey> RequestsPool { get; private set; }

        public ProducerConsumerController(string name, ConsumerSettings settings) : base(name, settings) {
            // The producer and consumer share this one pool: the producer writes workers into it
            // and the consumer drains it.
            RequestsPool = new RequestsPool<TKey> { Name = name + "_pool" };
            _producer = new Producer<TKey>(RequestsPool) { Name = name + "_producer" };
            // The consumer's constructor subscribes to the pool and hands its loop to the
            // provider, so the pool must exist first.
            _consumer = new Consumer<TKey>(RequestsPool, settings) { Name = name + "_consumer" };
        }

        public override void Shutdown() {
            // Clearing first means the consumer's loop finds nothing pending if it runs again
            // before the provider is shut down.
            RequestsPool.ClearAll();
            _consumer.Shutdown();
        }

        internal override string GetInfo() {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(Name + ":");
            // Each count is read separately, so the figures can come from slightly different
            // moments.
            stringBuilder.AppendLine("\tUser request groups: " + RequestsPool.UserRequestGroupsCount);
            stringBuilder.AppendLine("\tAll workers: " + RequestsPool.AllWorkersCount);
            stringBuilder.AppendLine("\tPending workers: " + RequestsPool.PendingCount);
            stringBuilder.AppendLine("\tRunning workers: " + RequestsPool.RunningCount);
            stringBuilder.AppendLine("\tFinished workers: " + RequestsPool.FinishedCount);

            return stringBuilder.ToString();
        }

        public bool IsRequestLimitReached {
            get { return _consumer.IsRequestLimitReached; }
        }

        /// <summary>
        /// Example: two calls with key "img" yield one worker shared by two user requests.
        /// </summary>
        public IAsyncRequest RegisterRequest(TKey key,
            IAsyncRequest user, IAsyncRequest worker) {
            return _producer.Produce(key, user, worker);
        }

        public IAsyncRequest RegisterRequest(TKey key,
            Func<IAsyncRequest> userRequestCreator, Func<IAsyncRequest> workerCreator) {
            return _producer.Produce(key, userRequestCreator, workerCreator);
        }

        public IAsyncRequest RegisterRequest(TKey key,
            IAsyncRequest user, Func<IAsyncRequest> workerCreator) {
            return _producer.Produce(key, user, workerCreator);
        }

        public IAsyncRequest<TRequestResult> RegisterRequest<TRequestResult>(TKey key,
            Func<IAsyncRequest<TRequestResult>> userRequestCreator, Func<IAsyncRequest<TRequestResult>> workerCreator) {
            return _producer.Produce(key, userRequestCreator, workerCreator);
        }

        public IAsyncRequest<TRequestResult> RegisterRequest<TRequestResult>(TKey key,
            IAsyncRequest<TRequestResult> user, Func<IAsyncRequest<TRequestResult>> workerCreator) {
            return _producer.Produce(key, user, workerCreator);
        }
    }
}
