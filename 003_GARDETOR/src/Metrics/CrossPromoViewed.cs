/*
 * Metric for a viewed cross promotion, holding the label from the event arguments under a key
 * named type.
 */
namespace Metrics
{
    public class CrossPromoViewed : MetricEvent
    {
        public const string LabelKey = "type";
        public readonly string Label;

        public CrossPromoViewed(string label)
        {
            Label = label;
        }

        #region Implementation of IMetricEvent

        public override string MetricName => "CrossPromo_View";

        #endregion
    }
}
