/// <summary>
/// A product as the platform's store sells it.
/// </summary>
public class GameProductInfo
{
    public string productId;
    public float price;
    public string priceCurrencyCode;
}
