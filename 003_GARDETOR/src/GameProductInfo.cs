/// <summary>
/// A product as the platform's store sells it.
/// </summary>
public class GameProductInfo
{
    public string productId;
    public float price;
    public string priceCurrencyCode;
    /// <summary>
    /// The store's order of the product's last paid purchase.
    /// </summary>
    public string orderId;
}
