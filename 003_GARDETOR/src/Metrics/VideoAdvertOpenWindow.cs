/*
 * Metric for opening the rewarded video window, with only the shared video parameters.
 */
namespace Metrics
{
    public class VideoAdvertOpenWindow : VideoAdvertBaseEvent
    {
        public VideoAdvertOpenWindow(VideoAdvertBaseParameters parameters) : base(parameters)
        {
        }

        public override string MetricName => "VideoAdvertOpenWindow";
    }
}
