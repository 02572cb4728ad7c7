/*
 * Contract that downloads the raw bytes at an address as an async request.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IDataProvider
    {
        IAsyncRequest<byte[]> DownloadData(string address);
    }
}
