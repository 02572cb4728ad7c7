/*
 * Purchase metric built from in-app purchase event arguments, carrying price, currency code,
 * product id and order id.
 */
using System.Collections.Generic;

namespace Metrics
{
    public class Purchase : MetricEvent
    {
        public readonly float Price;
        public readonly string Currency;
        public readonly string ProductId;
        public readonly string OrderId;

        public const string Price_Key = "price";
        public const string Currency_Key = "currency";
        /// <summary>
        /// The product id is reported under the key name, not productId.
        /// </summary>
        public const string ProductId_Key = "name";
        public const string OrderId_Key = "orderId";

        public Purchase(float price, string currency, string productId, string orderId)
        {
            Price = price;
            Currency = currency;
            ProductId = productId;
            OrderId = orderId;
        }

        public override string MetricName => "Purchase";

        /// <summary>
        /// Entries are set by indexer, so their order here does not change the result and
        /// same-named base keys are replaced.
        /// </summary>
        public override Dictionary<string, object> ConvertToDictionary()
        {
            Dictionary<string, object> res = base.ConvertToDictionary();
            res[Price_Key] = Price;
            res[ProductId_Key] = ProductId;
            res[Currency_Key] = Currency;
            res[OrderId_Key] = OrderId;
            return res;
        }
    }
}
