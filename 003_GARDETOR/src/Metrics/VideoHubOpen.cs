/*
 * Field-less metric sent each time VideoHubOpenEvent fires.
 */
namespace Metrics
{
    public class VideoHubOpen : MetricEvent
    {
        public VideoHubOpen() { }

        public override string MetricName => "VideoHub_Open";
    }
}
