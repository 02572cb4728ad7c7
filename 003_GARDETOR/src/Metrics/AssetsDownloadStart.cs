/*
 * Asset download start metric carrying only the shared download parameters, with no fields of its
 * own.
 */
#region

using PrideRen.Threading;

#endregion

namespace Metrics
{
    public class AssetsDownloadStart : AssetsDownloadBaseEvent
    {
        #region Implementation of IMetricEvent

        public AssetsDownloadStart(AssetsDownloadingParameters parameters) : base(parameters)
        {
        }

        public override string MetricName => "Assets_download_start";

        #endregion
    }
}
