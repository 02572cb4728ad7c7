using System.IO;
using GARDETOR.AsyncRequests.Generic;
using GARDETOR.ResourceSystem.Infrastructure;

namespace GARDETOR.ResourceSystem.DefaultImplementations
{
    public class LocalFileLoader : ILocalFileLoader
    {
        /// <summary>
        /// Reads the file when the request starts; a missing file fails it.
        /// </summary>
        public IAsyncRequest<byte[]> LoadFile(string path)
        {
            var request = new AsyncRequest<byte[]>();
            request.SetMainProcess(() => request.Resolve(File.ReadAllBytes(path)));
            return request;
        }
    }
}
