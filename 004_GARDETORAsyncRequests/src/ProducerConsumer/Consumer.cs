/*
 * Drains the shared RequestsPool on a process provider: each PendingWorkerAdded from the pool
 * resumes the provider, whose process starts pending workers until none are left or the running
 * limit is hit. Each started worker gets a Finished handler that moves it to the finished set and,
 * once nothing runs or enough have finished, hands results to user requests through ApplyFinished.
 * When the pool holds no workers at all, the provider is paused until the next pending worker.
 */
using System;

namespace GARDETOR.AsyncRequests.ProducerConsumer {
    public class Consumer<TKey> {
        private RequestsPool<TKey> _requestsPool;
        private ConsumerSettings _settings;

        private IAsyncProcessProvider _asyncProcessProvider;

        /// <summary>
        /// Workers started since the last reset; when it reaches BatchOfRequestsBeforePause, one
        /// StartNext call starts nothing and resets it to zero.
        /// </summary>
        private int _currentBatchLength;

        /// <summary>
        /// With the default limit of 100, the loop stops starting workers once 100 are running.
        /// </summary>
        public bool IsRequestLimitReached {
            get {
                return _requestsPool.RunningCount >= _settings.MaxRunningRequestsCount;
            }
        }

        internal string Name { get; set; }

        public Consumer(RequestsPool<TKey> requestsPool, ConsumerSettings settings) {
            _requestsPool = requestsPool;
            _settings = settings;
            // Subscribing ties pool activity to the provider: every worker entering pending
            // resumes it.
            _requestsPool.PendingWorkerAdded += WorkerAdded_Handler;
            _asyncProcessProvider = _settings.AsyncProcessProvider;
            PrepareWorkProcess();
        }

        public void Shutdown() {
            if (_asyncProcessProvider != null) {
                _asyncProcessProvider.Shutdown();
                _asyncProcessProvider = null;
            }
            if (_settings != null) {
                _settings.AsyncProcessProvider = null;
                _settings = null;
            }
        }

        private void PrepareWorkProcess() {
            if (_asyncProcessProvider != null) {
                _asyncProcessProvider.SetProcess(SetPendingToRunning_Parallel);
            }
        }

        private void WorkerAdded_Handler() {
            if (_asyncProcessProvider != null) {
                _asyncProcessProvider.Resume();
            } else {
                // Reached when the settings carried no provider or after Shutdown has cleared it.
                throw new InvalidOperationException("IAsyncProcessProvider should be set in settings");
            }
        }

        private void SetPendingToRunning_Parallel() {
            // Both conditions are read again on each pass, so the loop also ends if a worker
            // finishes synchronously and frees a slot or empties the pool.
            while (_requestsPool.HasPending && !IsRequestLimitReached) {
                StartNext();
            }
        }

        private void StartNext() {
            if (_currentBatchLength == _settings.BatchOfRequestsBeforePause) {
                _currentBatchLength = 0;
                return;
            }
            TKey key;

            var asyncRequest = _requestsPool.GetTopPending(out key);
            if (asyncRequest != null) {
                _currentBatchLength++;
                // Moved to running before Start so that a worker finishing inside Start is already
                // where TryMoveToFinished looks; otherwise that call would throw.
                _requestsPool.TryMoveToRunning(key);

                _requestsPool.AttachWorkerProgress(key);
                asyncRequest.AddStateChangedHandler(r => {
                    _requestsPool.TryMoveToFinished(key);
                    CheckFinished();
                }, AsyncRequestState.Finished);
                asyncRequest.Start();
            }
        }

        private void CheckFinished() {
            // Example: with FinishedRequestsBunchCount 5, results are applied once 5 workers have
            // finished, or earlier when no worker is still running.
            var hasBunchOfFinished = _requestsPool.FinishedCount >= _settings.FinishedRequestsBunchCount;

            if (_requestsPool.HasRunning && !hasBunchOfFinished) {
                return;
            }
            _requestsPool.ApplyFinished();

            // Pauses only when no key is left in the pool in any state.
            if (_requestsPool.AllWorkersCount == 0) {
                _asyncProcessProvider.Pause();
            }
        }

        /// <summary>
        /// Stops the provider's thread if the consumer is collected while a provider is still set.
        /// </summary>
        ~Consumer() {
            var asyncProcessProvider = _asyncProcessProvider;

            if (asyncProcessProvider != null) {
                asyncProcessProvider.Shutdown();
            }
        }
    }
}
