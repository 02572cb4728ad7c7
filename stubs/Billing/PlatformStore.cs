// Stand-in for the platform's in-app billing (the app store's purchase service): there is no store
// to pay in, so every purchase is answered unpaid and no product is known, unless a test has called
// PayPurchases (until Engine.Reset).
using System;
using Core.OptionalNamespace;

public class PlatformStore : IPlatformStore
{
    public static readonly PlatformStore Current = new PlatformStore();

    private GameProductInfo _paid;
    private GameProductInfo _sold;
    private int _orders;

    public event EventHandler<PlatformStoreProductEventArgs> PurchaseStart;

    /// <summary>The key of a payment position's bundles that names this store's product.</summary>
    public string ProviderCode
    {
        get { return PlatformUtility.GetPlatformName(); }
    }

    /// <summary>The game server command that a paid purchase is reported with.</summary>
    public string PaymentCommand()
    {
        return "payment";
    }

    public void Init()
    {
    }

    /// <summary>Tests only: purchases are paid at this price, each with an order of its own, until Reset.</summary>
    public void PayPurchases(float price, string currency)
    {
        _paid = new GameProductInfo { price = price, priceCurrencyCode = currency };
    }

    /// <summary>Back to unpaid purchases and no product known (Engine.Reset).</summary>
    public void Reset()
    {
        _paid = _sold = null;
        _orders = 0;
    }

    public void TryBuy(string productId, Action<Result<string, bool>> callback)
    {
        PurchaseStart?.Invoke(this, new PlatformStoreProductEventArgs(productId));
        if (_paid == null)
        {
            Logs.Add("PlatformStore: " + productId + " not paid", LoggerLevel.INFO);
            callback("unpaid");
            return;
        }
        _sold = new GameProductInfo { productId = productId, price = _paid.price, priceCurrencyCode = _paid.priceCurrencyCode, orderId = "order-" + ++_orders };
        Logs.Add("PlatformStore: " + productId + " paid, " + _sold.orderId, LoggerLevel.INFO);
        callback(true);
    }

    public GameProductInfo GetProductInfo(string bundleId)
    {
        return _sold != null && _sold.productId == bundleId ? _sold : null;
    }

    public void RateGame()
    {
    }

    public void OpenStorePage()
    {
    }
}
