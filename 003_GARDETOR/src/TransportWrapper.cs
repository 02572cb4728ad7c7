/// <summary>
/// The battle client's connection to the fight; outside a fight there is no local member.
/// </summary>
public class TransportWrapper
{
    private static readonly TransportWrapper _instance = new TransportWrapper();

    public static TransportWrapper Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// The local player's member id in the fight; 0 outside one.
    /// </summary>
    public int MemberId
    {
        get { return TransportHelper.LocalPlayer == null ? 0 : TransportHelper.LocalPlayer.Id; }
    }
}
