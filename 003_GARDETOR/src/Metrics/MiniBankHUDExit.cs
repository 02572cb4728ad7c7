/*
 * Mini bank exit metric with a purchase result, written as its enum name, and a double amount.
 */
using System.Collections.Generic;
using IntegrationSDK.Metrics;

namespace Metrics
{
    public class MiniBankHUDExit : MetricEvent
    {
        public readonly PurchasingResult Result;
        public readonly double Amount;

        public const string Result_Key = "result";
        public const string Amount_Key = "amount";

        public MiniBankHUDExit(PurchasingResult result, double amount)
        {
            Result = result;
            Amount = amount;
        }

        public override string MetricName => "Mini_bank_hud";

        public override Dictionary<string, object> ConvertToDictionary()
        {
            // Indexer writes replace any same-named base key instead of throwing.
            var res = base.ConvertToDictionary();
            res[Result_Key] = Result.ToString();
            res[Amount_Key] = Amount;
            return res;
        }
    }
}
