/*
 * Downloads a URL into memory as a byte array, using the WebClient and retry settings of
 * WebClientAsyncRequest. MainProccesInternal hooks the completion event, and
 * StartAsyncWebOperation starts DownloadDataAsync. Progress events update the byte counters and
 * report deltas. Completion goes through DownloadCompleteHandler to the success or failure
 * override, which resolves or fails the request through Dispatcher.
 */
using System;
using System.ComponentModel;
using System.Net;
using GARDETOR.Common.Utils;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class WebClientDownloadDataRequest : WebClientAsyncRequest
    {
        public WebClientDownloadDataRequest(string address, int timeoutCheckInterval, int connectionTimeout,
            int attemptsCount) : base(address, timeoutCheckInterval, connectionTimeout, attemptsCount)
        {
        }

        protected override void MainProccesInternal()
        {
            WebClient.DownloadDataCompleted += WebClientOnDownloadDataCompleted;
        }

        protected override void StartAsyncWebOperation()
        {
            var addr = new Uri(Address);

            WebClient.DownloadDataAsync(addr);
        }

        protected override void WebClientOnDownloadProgressChanged(object sender,
            DownloadProgressChangedEventArgs args)
        {
            lock (_lock)
            {
                // The delta is computed before BytesReceivedTotal is overwritten: if 4096 bytes
                // had been seen and this event reports 10240, BytesReceived is raised with 6144.
                var bytesReceived = args.BytesReceived - BytesReceivedTotal;
                BytesToReceive = args.TotalBytesToReceive;
                BytesReceivedTotal = args.BytesReceived;
                BytesLeft = args.TotalBytesToReceive - BytesReceivedTotal;

                if (BytesReceived != null) 
                    BytesReceived(bytesReceived);

                // ProgressPercentage runs from 0 to 100, so dividing by 100f gives a fraction from
                // 0 to 1; for example, 45 becomes 0.45.
                Dispatcher.Dispatch(() => ChangeProgress(args.ProgressPercentage / 100f));
            }
        }

        private void WebClientOnDownloadDataCompleted(object sender, DownloadDataCompletedEventArgs args)
        {
            DownloadCompleteHandler(args);
        }

        protected override void HandleDownloadSucceeded(AsyncCompletedEventArgs args)
        {
            var completeEventArgs = args as DownloadDataCompletedEventArgs;
            // Without DownloadDataCompletedEventArgs there is no Result to resolve with, so the
            // request fails with InvalidCastException instead.
            if (completeEventArgs != null)
            {
                Dispatcher.Dispatch(() => Resolve(completeEventArgs.Result));
            }
            else
                Dispatcher.Dispatch(() => Fail(new InvalidCastException("AsyncCompletedEventArgs to DownloadDataCompletedEventArgs")));
        }

        protected override void HandleDownloadFailed(Exception e)
        {
            var errorString = string.Format("Load data from '{0}' failed", Address);
            // The original exception is kept as the inner exception of a WebException that names
            // the address.
            var webException = new WebException(errorString, e);
            Dispatcher.Dispatch(() => Fail(webException));
        }
    }
}
