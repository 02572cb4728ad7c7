/*
 * Each attempt gets a fresh WebClient and timer under _lock; the timer thread cancels a stalled
 * attempt, and DownloadCompleteHandler disposes both, then succeeds, retries or fails.
 * CheckTimeout nulls the timer when it cancels, so a null timer in the handler means the attempt
 * timed out.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using GARDETOR.AsyncRequests;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    /// <summary>
    /// A download through WebClient. An attempt that receives nothing for connectionTimeout ms
    /// (checked every timeoutCheckInterval ms) is cancelled; a failed attempt is retried until
    /// attemptsCount attempts have run, then the request goes to HandleDownloadFailed.
    /// </summary>
    public abstract class WebClientAsyncRequest : AsyncRequest
    {
        /// <summary>
        /// Shared by the caller, the timer thread and the WebClient callbacks; protected, so
        /// subclasses can use it too.
        /// </summary>
        protected readonly object _lock = new object();

        private readonly int _timeoutCheckInterval;
        private readonly int _connectionTimeout;
        private readonly int _attemptsCount;
        /// <summary>
        /// Attempts started so far: with attemptsCount 3, the third failure goes to
        /// HandleDownloadFailed.
        /// </summary>
        private int _attempt;
        private Timer _timeoutTimer;
        /// <summary>
        /// The byte total at the last check and the tick it last changed; a stall is timed from
        /// that tick.
        /// </summary>
        private long _checkedBytes;
        private long _lastProgressTime;

        /// <summary>Bytes received since the last report, from a worker thread.</summary>
        public Action<long> BytesReceived;

        public string Address { get; private set; }
        public long BytesReceivedTotal { get; protected set; }
        public long BytesToReceive { get; protected set; }
        public long BytesLeft { get; protected set; }

        protected WebClient WebClient { get; private set; }

        protected WebClientAsyncRequest(string address, int timeoutCheckInterval, int connectionTimeout, int attemptsCount)
        {
            Address = address;
            _timeoutCheckInterval = timeoutCheckInterval;
            _connectionTimeout = connectionTimeout;
            _attemptsCount = attemptsCount;

            SetMainProcess(StartAttempt);
        }

        protected abstract void MainProccesInternal();

        protected abstract void StartAsyncWebOperation();

        protected abstract void WebClientOnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args);

        protected abstract void HandleDownloadSucceeded(AsyncCompletedEventArgs args);

        protected abstract void HandleDownloadFailed(Exception e);

        protected void DownloadCompleteHandler(AsyncCompletedEventArgs args)
        {
            bool timedOut;
            lock (_lock)
            {
                timedOut = _timeoutTimer == null;
                if (!timedOut)
                {
                    _timeoutTimer.Dispose();
                    _timeoutTimer = null;
                }
                WebClient.Dispose();
            }

            // A timed-out attempt completes as cancelled, so it is retried like any other failure
            // while attempts remain.
            if (args.Error == null && !args.Cancelled)
            {
                HandleDownloadSucceeded(args);
            }
            else if (_attempt < _attemptsCount)
            {
                StartAttempt();
            }
            else
            {
                // A stall reports TimeoutException; otherwise the WebClient's error, or
                // OperationCanceledException for a cancel without one.
                HandleDownloadFailed(timedOut
                    ? new TimeoutException(string.Format("No data from '{0}' for {1} ms", Address, _connectionTimeout))
                    : args.Error ?? new OperationCanceledException());
            }
        }

        private void StartAttempt()
        {
            lock (_lock)
            {
                _attempt++;
                // Everything resets per attempt, so a retry's progress and its stall check start
                // fresh.
                BytesReceivedTotal = BytesToReceive = BytesLeft = _checkedBytes = 0;
                _lastProgressTime = Environment.TickCount64;

                WebClient = new WebClient();
                WebClient.DownloadProgressChanged += WebClientOnDownloadProgressChanged;
                MainProccesInternal();
                StartAsyncWebOperation();
                // The timer starts last, so its first check comes timeoutCheckInterval ms after
                // the download began.
                _timeoutTimer = new Timer(CheckTimeout, null, _timeoutCheckInterval, _timeoutCheckInterval);
            }
        }

        private void CheckTimeout(object state)
        {
            lock (_lock)
            {
                // A tick queued after the attempt ended or was cancelled finds no timer and does
                // nothing.
                if (_timeoutTimer == null)
                {
                    return;
                }
                if (BytesReceivedTotal != _checkedBytes)
                {
                    _checkedBytes = BytesReceivedTotal;
                    _lastProgressTime = Environment.TickCount64;
                }
                else if (Environment.TickCount64 - _lastProgressTime >= _connectionTimeout)
                {
                    // E.g. interval 1000, timeout 5000: a total unchanged for 5000 ms since its
                    // last change is cancelled here, up to one interval late.
                    _timeoutTimer.Dispose();
                    _timeoutTimer = null;
                    WebClient.CancelAsync();
                }
            }
        }
    }
}
