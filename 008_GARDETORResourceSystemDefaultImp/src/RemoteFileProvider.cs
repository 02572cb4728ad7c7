/*
 * Fetches remote files into a local path via WebClientDownloadFileRequest, configured from the
 * connection data, and counts received bytes with the traffic controller.
 */
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class RemoteFileProvider : RemoteDataProviderBase, IFileProvider
    {
        public RemoteFileProvider(ConnectionData connectionData, ITrafficController trafficController)
            : base("remote_file_provider", connectionData, trafficController)
        {
        }

        /// <summary>
        /// Resolves with localPath once the file is there. Requests for one address share a download.
        /// </summary>
        public IAsyncRequest<string> DownloadFile(string address, string localPath)
        {
            var request = new AsyncRequest<string>();
            // The web request is built in a factory handed to RegisterRequest, which links the
            // caller's request to the download for the address.
            RegisterRequest(address, request, () =>
            {
                var webRequest = new WebClientDownloadFileRequest(address, localPath, _connectionData.TimeoutCheckInterval,
                    _connectionData.ConnectionTimeout, _connectionData.MaxLoadAttempts);
                // BytesReceived fires on a worker thread, so the traffic controller is updated
                // from there.
                webRequest.BytesReceived += (bytesReceived) =>
                    _trafficController.AddBytesReceived(bytesReceived);

                return webRequest;
            });

            return request;
        }
    }
}
