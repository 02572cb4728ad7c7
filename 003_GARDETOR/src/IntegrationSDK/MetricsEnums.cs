namespace IntegrationSDK.Metrics
{
    /// <summary>
    /// How a bank screen was left; sent by member name.
    /// </summary>
    public enum PurchasingResult
    {
    }

    /// <summary>
    /// Which bank screen it was; sent by member name.
    /// </summary>
    public enum BankType
    {
    }
}
