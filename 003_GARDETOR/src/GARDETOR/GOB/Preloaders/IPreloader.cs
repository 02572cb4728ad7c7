/*
 * Starts loading named assets, reports progress through a helper and returns an async request.
 */
using System.Collections.Generic;
using GARDETOR.AsyncRequests;

namespace GARDETOR.GOB.Preloaders
{
    public interface IPreloader
    {
        IAsyncRequest Preload(List<string> assetsToLoad, LoadingProgressHelper loadingProgressHelper);
    }
}
