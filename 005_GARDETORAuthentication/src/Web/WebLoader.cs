/*
 * Wraps a web client to run one asynchronous data download, form upload or file download at a
 * time, retrying failed attempts and passing the final result on through its own events. Each
 * public start method resets the retry budget and stores its arguments in fields, then a Try
 * method builds a fresh client and hooks the matching completion handler. That handler decides
 * whether the outcome is an error and runs any pending cancel callback. It then goes through
 * RetryIfNeeded, which either rebuilds the client and resends the stored arguments or raises the
 * public event and releases the client.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Collections.Specialized;
using System.Threading;

namespace GARDETOR.Authentication.Web
{
    public class WebLoader : IDisposable
    {
        #region Events
        /// <summary>
        /// Events start with an empty handler so they can be raised without a null check;
        /// ActualDisposing sets them to null.
        /// </summary>
        public event Action<object, DownloadDataCompletedEventArgs> DownloadDataCompleted =
            (a, b) => { };

        public event Action<object, UploadValuesCompletedEventArgs> UploadValuesCompleted =
            (a, b) => { };

        public event Action<object, AsyncCompletedEventArgs> DownloadFileCompleted =
            (a, b) => { };

        public event Action<object, DownloadProgressChangedEventArgs> DownloadProgressChanged =
            (a, b) => { };
        #endregion

        #region Properties
        public int RequestTimeout { get; set; }
        /// <summary>
        /// Derived as RequestTimeout plus 2000 ms; with the default 5000 this gives 7000.
        /// </summary>
        public int RequestCancelTimeout
        {
            get { return RequestTimeout + 2000; }
        }

        public int RetryCount { get; set; }
        public int RetryDelay { get; set; }
        #endregion

        #region Fields
        private int _currentRetryCount;
        private Uri _requestUri;
        private string _localAddress;
        private NameValueCollection _nameValueCollection;
        private AdvWebClient _webClient;

        private Action _onCanceledAction;
        private Action _onDisposedAction;
        #endregion

        #region ClientRequests
        /// <summary>
        /// Defaults: 5000 ms per attempt, up to 3 retries after the first attempt, and 300 ms
        /// between them.
        /// </summary>
        public WebLoader(int requestTimeout = 5000,
            int retryCount = 3, int retryDelay = 300)
        {
            RequestTimeout = requestTimeout;
            RetryCount = retryCount;
            RetryDelay = retryDelay;
        }

        public void DownloadDataAsync(Uri uri)
        {
            // Resetting the budget here gives each new request the full RetryCount; for example, 3
            // retries means at most 4 attempts.
            _currentRetryCount = RetryCount;
            _requestUri = uri;
            TryDownloadData(uri);
        }

        public void UploadValuesAsync(Uri uri, NameValueCollection nameValueCollection)
        {
            _currentRetryCount = RetryCount;
            _requestUri = uri;
            _nameValueCollection = nameValueCollection;
            TryUploadValues(uri, nameValueCollection);
        }

        public void DownloadFileAsync(Uri uri, string localAddress)
        {
            _currentRetryCount = RetryCount;
            _requestUri = uri;
            _localAddress = localAddress;
            TryDownloadFile(uri, localAddress);
        }

        public void CancelAsync(Action onCanceled = null)
        {
            CancelAsyncWork(onCanceled);
        }

        /// <summary>
        /// If a client exists and is busy, ActualDisposing is deferred until its completion handler
        /// sees the cancellation; otherwise it runs at once. The caller's callback runs after the
        /// events are cleared.
        /// </summary>
        public void Dispose(Action onDisposed)
        {
            _onDisposedAction = onDisposed;

            if(_webClient != null)
            {
                CancelAsync(ActualDisposing);
            }
            else
            {
                ActualDisposing();
            }
        }

        public void Dispose()
        {
            Dispose(null);
        }

        /// <summary>
        /// Set per attempt so completion handlers can tell a timeout cancel, which counts as an
        /// error and may be retried, from a caller cancel, which does not.
        /// </summary>
        private bool isCancelledByTimeout;
        private void CancelAsyncWork(Action onCanceled = null, bool byTimeout = false)
        {
            // Only a busy client is cancelled, and the callback is then deferred to its completion
            // handler; with nothing running, the callback is invoked immediately.
            if(_webClient != null && _webClient.IsBusy)
            {
                isCancelledByTimeout = byTimeout;
                _onCanceledAction = onCanceled;
                _webClient.CancelAsync();
            }
            else
            {
                if(onCanceled != null)
                    onCanceled();
            }
        }

        private void ActualDisposing()
        {
            KillWebClient();
            _webClient = null;

            DownloadDataCompleted = null;
            UploadValuesCompleted = null;
            DownloadFileCompleted = null;
            DownloadProgressChanged = null;

            if(_onDisposedAction != null)
            {
                _onDisposedAction();
                _onDisposedAction = null;
            }
        }
        #endregion

        #region TryMethods
        private void TryDownloadData(Uri uri)
        {
            _webClient = CreateWebClient();
            _webClient.DownloadDataCompleted += WebClientDownloadDataCompleted;
            _webClient.DownloadDataAsync(uri);
        }

        private void TryUploadValues(Uri uri, NameValueCollection nameValueCollection)
        {
            _webClient = CreateWebClient();
            _webClient.UploadValuesCompleted += WebClientUploadValuesCompleted;
            _webClient.UploadValuesAsync(uri, nameValueCollection);
        }

        private void TryDownloadFile(Uri uri, string localAddress)
        {
            _webClient = CreateWebClient();
            _webClient.DownloadFileCompleted += WebClientDownloadFileCompleted;
            _webClient.DownloadFileAsync(uri, localAddress);
        }
        #endregion

        #region WebClientEventHandlers
        /// <summary>
        /// Exceptions from subscribers are logged instead of escaping into the web client's event.
        /// </summary>
        private void WebClientDownloadProgress(object sender, DownloadProgressChangedEventArgs arg)
        {
            if(DownloadProgressChanged == null)
                return;

            try
            {
                DownloadProgressChanged(this, arg);
            }
            catch (Exception e)
            {
                Logs.Add(e);
            }
        }

        private void WebClientDownloadDataCompleted(object sender, DownloadDataCompletedEventArgs arg)
        {
            // A caller cancel leaves hasError false, so it is reported through
            // DownloadDataCompleted without a retry.
            var hasError = arg.Error != null 
                || (arg.Cancelled && isCancelledByTimeout);
            // The pending cancel callback is cleared after one call, so a later completion does
            // not run it again.
            if(arg.Cancelled && _onCanceledAction != null)
            {
                _onCanceledAction();
                _onCanceledAction = null;
            }

            RetryIfNeeded(hasError, () =>
            {
                TryDownloadData(_requestUri);
            }, 
            () =>
            {
                DownloadDataCompleted(this, arg);
            });
        }

        private void WebClientUploadValuesCompleted(object sender, UploadValuesCompletedEventArgs arg)
        {
            // Uploads also count a finished, uncancelled call with a null Result as an error.
            var hasError = arg.Error != null 
                || (arg.Cancelled && isCancelledByTimeout)
                || (!arg.Cancelled && arg.Result == null);

            if(arg.Cancelled && _onCanceledAction != null)
            {
                _onCanceledAction();
                _onCanceledAction = null;
            }

            RetryIfNeeded(hasError, () =>
                {
                    TryUploadValues(_requestUri, _nameValueCollection);
                }, 
                () =>
                {
                    UploadValuesCompleted(this, arg);
                });
        }

        private void WebClientDownloadFileCompleted(object sender, AsyncCompletedEventArgs arg)
        {
            var hasError = arg.Error != null 
                || (arg.Cancelled && isCancelledByTimeout);

            if(arg.Cancelled && _onCanceledAction != null)
            {
                _onCanceledAction();
                _onCanceledAction = null;
            }

            RetryIfNeeded(hasError, () =>
            {
                TryDownloadFile(_requestUri, _localAddress);
            }, 
            () =>
            {
                DownloadFileCompleted(this, arg);
            });
        }
        #endregion

        #region RetryHelper
        /// <summary>
        /// Example with RetryCount 3: three failures each decrement the budget and retry, while a
        /// fourth failure, or any success, goes to noRetryAction and raises the public event.
        /// Thread.Sleep blocks the thread that delivered the completion for RetryDelay ms.
        /// Exceptions from either action are logged, not rethrown.
        /// </summary>
        private void RetryIfNeeded(bool isRetryAppropriate, Action retryAction, Action noRetryAction)
        {
            if(isRetryAppropriate && _currentRetryCount > 0)
            {
                _currentRetryCount--;

                // The old client is released before the retry builds a new one into _webClient.
                KillWebClient();
                if(RetryDelay > 0)
                    Thread.Sleep(RetryDelay);

                try {
                    retryAction();
                } catch (Exception e) {
                    Logs.Add(e);
                }
            }
            else
            {
                try {
                    noRetryAction();
                } catch (Exception e) {
                    Logs.Add(e);
                }
                // The client is released only after subscribers have handled the result.
                KillWebClient();
            }
        }
        #endregion
        #region WebClientHelper
        private AdvWebClient CreateWebClient()
        {
            var wc = new AdvWebClient();
            wc.Timeout = RequestTimeout;

            wc.DownloadProgressChanged += WebClientDownloadProgress;
            // Each new attempt starts as not cancelled by timeout.
            isCancelledByTimeout = false;

            return wc;
        }

        /// <summary>
        /// Unhooks the data, progress and upload handlers, then closes and disposes the client and
        /// clears the field; does nothing when there is no client.
        /// </summary>
        private void KillWebClient()
        {
            if(_webClient != null)
            {
                _webClient.DownloadDataCompleted -= WebClientDownloadDataCompleted;
                _webClient.DownloadProgressChanged -= WebClientDownloadProgress;
                _webClient.UploadValuesCompleted -= WebClientUploadValuesCompleted;
                _webClient.ExplicitlyClose();
                _webClient.Dispose();
                _webClient = null;
            }
        }
        #endregion
    }
}
