using System;

/// <summary>
/// Interface class for platform-dependent store App.
/// </summary>
public interface IPlatformStore
{
    /// <summary>
    /// Raised with product event args when a purchase begins.
    /// </summary>
    event EventHandler<PlatformStoreProductEventArgs> PurchaseStart;
 
    string PaymentCommand();

    void Init();

    /// <summary>
    /// Execute IAP purchase operation for given product id
    /// </summary>
    /// <param name="productId">id of product</param>
    /// <param name="callback">result callback</param>
    void TryBuy(string productId, Action<Core.OptionalNamespace.Result<string, bool>> callback);

	/// <summary>
	/// Takes a bundleId while TryBuy takes a productId. The two keys are named differently.
	/// </summary>
	GameProductInfo GetProductInfo(string bundleId);

    /// <summary>
    /// Open app rating on current platform
    /// </summary>
    void RateGame();

    /// <summary>
    /// Open custom page or IAP page
    /// </summary>
    void OpenStorePage();

    /// <summary>
    /// A string code for the store provider, kept apart from PaymentCommand.
    /// </summary>
    string ProviderCode { get; }
}
