/// <summary>
/// Plain content record of public fields, with no logic of its own.
/// </summary>
public class FriendSettings
{
    public int id;
    public int forceUpdateInterval;
    public int maxCount;
    public int inviteTimeout;
    public int maxInvitesIn;
    public int maxInvitesOut;
}
