/*
 * Rewarded video cancel metric, carrying only the shared video parameters.
 */
namespace Metrics
{
    public class VideoAdvertCancel : VideoAdvertBaseEvent
    {
        public VideoAdvertCancel(VideoAdvertBaseParameters parameters) : base(parameters)
        {
        }

        public override string MetricName => "VideoAdvertCancel";
    }
}
