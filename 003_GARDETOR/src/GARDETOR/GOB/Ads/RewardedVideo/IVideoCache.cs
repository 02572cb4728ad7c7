/*
 * Controls video downloads: start them, pause them, or ask whether cached downloads exist.
 */
namespace GARDETOR.GOB.Ads.RewardedVideo
{
    public interface IVideoCache
    {
        bool HasCachedDownloads();

        void StartDownloads();

        void PauseDownloads();
    }
}
