/*
 * Metric holding the id of the watched video hub clip, with a videoId key constant.
 */
namespace Metrics
{
    public class VideoHubWatched : MetricEvent
    {
        public const string VideoIdKey = "videoId";
        public readonly string VideoId;

        public VideoHubWatched(string videoId)
        {
            VideoId = videoId;
        }

        public override string MetricName => "VideoHub_Watched";
    }
}
