/*
 * Bank screen exit metric recording the purchase result and bank type, both written as enum names.
 */
using System.Collections.Generic;
using IntegrationSDK;
using IntegrationSDK.Metrics;

namespace Metrics
{
    public class BankHUDExit : MetricEvent
    {
        public readonly PurchasingResult Result;
        public readonly BankType BankType;

        public const string Result_Key = "result";
        public const string BankType_Key = "bank_type";

        public BankHUDExit(PurchasingResult result, BankType bankType)
        {
            Result = result;
            BankType = bankType;
        }

        public override string MetricName => "Bank_hud";

        public override Dictionary<string, object> ConvertToDictionary()
        {
            Dictionary<string, object> res = base.ConvertToDictionary();
            // Enum ToString gives the member name, or the number if the value has no named member;
            // indexer writes replace any same-named base key.
            res[Result_Key] = Result.ToString();
            res[BankType_Key] = BankType.ToString();
            return res;
        }
    }
}
