// Stand-in for the TalriTec YouTube SDK: there is no video player here, so a video shown is only
// logged and kept as the one last shown.
namespace TalriTec.Youtube
{
    public class YouTubeService
    {
        public YouTubeService(string apiKey)
        {
            StandalonePlayer = new StandalonePlayer();
        }

        public StandalonePlayer StandalonePlayer { get; private set; }
    }

    public class StandalonePlayer
    {
        public string ShownVideoId { get; private set; }

        public void ShowVideo(string videoId)
        {
            ShownVideoId = videoId;
            UnityEngine.Debug.Log("YouTube player: video " + videoId);
        }
    }
}
