/// <summary>
/// Expiring item: it exposes its expiration time and whether it can process, and it has a Process
/// method.
/// </summary>
public interface IWillExpire
{
    bool CanProcess { get; }
    double ExpirationTime { get; }
    void Process();
}
