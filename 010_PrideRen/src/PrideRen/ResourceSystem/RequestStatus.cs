/*
 * Possible states of a resource request, from queued through to canceled.
 */
namespace PrideRen.ResourceSystem {
    public enum RequestStatus {
        Queued,
        Loading,
        LoadingToMemory,
        Finished,
        Canceled
    }
}
