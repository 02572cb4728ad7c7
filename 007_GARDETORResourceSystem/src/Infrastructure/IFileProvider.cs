/*
 * Contract that downloads an address to a local path and yields a string result asynchronously.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface IFileProvider
    {
        IAsyncRequest<string> DownloadFile(string address, string localPath);
    }
}
