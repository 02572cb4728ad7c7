/*
 * Contract for counting received bytes, keeping a last and a total counter that are reset
 * separately.
 */
namespace GARDETOR.ResourceSystem.Infrastructure
{
    public interface ITrafficController
    {
        long GetLastReceivedBytes();
        long GetTotalReceivedBytes();
        void ResetLastReceivedBytes();
        void ResetTotalReceivedBytes();
        void AddBytesReceived(long bytesReceived);
    }
}
