/*
 * Downloads raw bytes from an address through the shared loading queue of RemoteDataProviderBase,
 * adding the received bytes to the ITrafficController.
 */
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class RemoteDataProvider : RemoteDataProviderBase, IDataProvider
    {
        public RemoteDataProvider(ConnectionData connectionData, ITrafficController trafficController)
            : base("remote_data_provider", connectionData, trafficController)
        {
        }
        
        public IAsyncRequest<byte[]> DownloadData(string address)
        {
            var request = new AsyncRequest<byte[]>();
            // The caller's request is returned at once. The worker factory is handed to the queue
            // with the address as its key, and it builds a WebClientDownloadDataRequest from the
            // ConnectionData values.
            RegisterRequest(address, request, () =>
            {
                var webRequest = new WebClientDownloadDataRequest(address, _connectionData.TimeoutCheckInterval, 
                    _connectionData.ConnectionTimeout, _connectionData.MaxLoadAttempts);
                // Each progress delta the worker reports is added to the shared traffic counters.
                webRequest.BytesReceived += (bytesReceived) => 
                    _trafficController.AddBytesReceived(bytesReceived);

                return webRequest;
            });

            return request;
        }
    }
}
