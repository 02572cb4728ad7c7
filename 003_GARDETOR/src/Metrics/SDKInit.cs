/*
 * Metric reporting that an SDK finished initialising, with the short SDK key (fb or d2d), the
 * SDK's own version and the app build version.
 */
using System.Collections.Generic;

namespace Metrics
{
    public class SDKInit : MetricEvent
    {
        public readonly string SdkName;
        public readonly string SdkVersion;
        public readonly string AppVersion;

        public const string SdkName_Key = "sdk_name";
        public const string SdkVersion_Key = "sdk_version";
        public const string AppVersion_Key = "app_version";

        public SDKInit(string sdkName, string sdkVersion, string appVersion)
        {
            SdkName = sdkName;
            SdkVersion = sdkVersion;
            AppVersion = appVersion;
        }

        public override string MetricName => "SDK_init";

        /// <summary>
        /// Adds three string entries to the base dictionary; a null version is stored as a null
        /// value.
        /// </summary>
        public override Dictionary<string, object> ConvertToDictionary()
        {
            Dictionary<string, object> res = base.ConvertToDictionary();
            res[SdkName_Key] = SdkName;
            res[SdkVersion_Key] = SdkVersion;
            res[AppVersion_Key] = AppVersion;
            return res;
        }
    }
}
