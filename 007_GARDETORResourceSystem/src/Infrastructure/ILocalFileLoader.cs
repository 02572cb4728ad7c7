/*
 * Contract that reads the file at a path into bytes through an async request.
 */
using GARDETOR.AsyncRequests.Generic;

namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface ILocalFileLoader
    {
        IAsyncRequest<byte[]> LoadFile(string path);
    }
}
