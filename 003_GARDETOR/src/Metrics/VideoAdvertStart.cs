/*
 * Rewarded video start metric, carrying only the shared video parameters.
 */
namespace Metrics
{
    public class VideoAdvertStart : VideoAdvertBaseEvent
    {
        public VideoAdvertStart(VideoAdvertBaseParameters parameters) : base(parameters)
        {
        }

        public override string MetricName => "VideoAdvertStart";
    }
}
