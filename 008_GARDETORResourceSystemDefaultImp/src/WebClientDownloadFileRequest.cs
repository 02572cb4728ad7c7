/*
 * Downloads a URL to a file on disk. It writes first to LocalPath with ".tmp" appended and moves
 * that file into place only on success. It shares the WebClient, retry and completion flow of
 * WebClientAsyncRequest with the data request. It differs in the completion event it hooks, where
 * the download goes, and the file cleanup done on each outcome.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using GARDETOR.AsyncRequests;
using GARDETOR.Common.Utils;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class WebClientDownloadFileRequest : WebClientAsyncRequest
    {
        public string LocalPath { get; private set; }
        /// <summary>
        /// For example, LocalPath "cache/a.bundle" gives "cache/a.bundle.tmp", in the same
        /// directory.
        /// </summary>
        public string LocalTempPath { get { return string.Format("{0}.tmp", LocalPath); } }

        public WebClientDownloadFileRequest(string address, string localPath, 
            int timeoutCheckInterval, int connectionTimeout, int attemptsCount) 
            : base(address, timeoutCheckInterval, connectionTimeout, attemptsCount)
        {
            LocalPath = localPath;
        }

        protected override void MainProccesInternal()
        {
            WebClient.DownloadFileCompleted += WebClientOnDownloadFileCompleted;
            
            // The temp file's directory must exist before DownloadFileAsync writes to it.
            CreateDirectoryIfNotExists(LocalTempPath);
        }

        protected override void StartAsyncWebOperation()
        {
            var addr = new Uri(Address);
            WebClient.DownloadFileAsync(addr, LocalTempPath);
        }
        
        protected override void WebClientOnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs args)
        {
            lock (_lock)
            {
                // Same delta logic as the data request: the amount since the previous event is
                // taken before BytesReceivedTotal is replaced.
                var bytesReceived = args.BytesReceived - BytesReceivedTotal;
                BytesToReceive = args.TotalBytesToReceive;
                BytesLeft = args.TotalBytesToReceive - args.BytesReceived;
                BytesReceivedTotal = args.BytesReceived;

                if (BytesReceived != null) 
                    BytesReceived(bytesReceived);
                
                Dispatcher.Dispatch(() => ChangeProgress(args.ProgressPercentage / 100f));
            }
        }

        private void WebClientOnDownloadFileCompleted(object sender, AsyncCompletedEventArgs args)
        {
            DownloadCompleteHandler(args);
        }

        protected override void HandleDownloadSucceeded(AsyncCompletedEventArgs args)
        {
            try
            {
                // File.Move does not overwrite an existing destination, so any older file at
                // LocalPath is deleted first. File.Delete does nothing when no file is there.
                File.Delete(LocalPath);
                CreateDirectoryIfNotExists(LocalPath);
                File.Move(LocalTempPath, LocalPath);

                Dispatcher.Dispatch(() => Resolve(LocalPath));
            }
            catch (Exception e)
            {
                // A failure while deleting or moving becomes a failed request instead of escaping
                // this handler.
                Dispatcher.Dispatch(() => Fail(e));
            }
        }

        protected override void HandleDownloadFailed(Exception e)
        {
            // Removes the partly written temp file so a failed download is not left behind.
            File.Delete(LocalTempPath);
            
            var errorString = string.Format("Load file from '{0}' to '{1}' failed", Address, LocalPath);
            var webException = new WebException(errorString, e);
            Dispatcher.Dispatch(() => Fail(webException));
        }
        
        private static void CreateDirectoryIfNotExists(string path)
        {
            // GetDirectoryName returns null for a root path, and that case is skipped.
            var directory = Path.GetDirectoryName(path);
            if (directory != null && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }
    }
}
