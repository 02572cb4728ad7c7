// Stand-in for the platform's in-app billing (the app store's purchase service): there is no store
// to pay in, so every purchase is answered unpaid and no product is known.
using System;
using Core.OptionalNamespace;

public class PlatformStore : IPlatformStore
{
    public static readonly PlatformStore Current = new PlatformStore();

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

    public void TryBuy(string productId, Action<Result<string, bool>> callback)
    {
        PurchaseStart?.Invoke(this, new PlatformStoreProductEventArgs(productId));
        Logs.Add("PlatformStore: " + productId + " not paid", LoggerLevel.INFO);
        callback("unpaid");
    }

    public GameProductInfo GetProductInfo(string bundleId)
    {
        return null;
    }

    public void RateGame()
    {
    }

    public void OpenStorePage()
    {
    }
}
