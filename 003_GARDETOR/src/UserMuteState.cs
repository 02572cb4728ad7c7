/// <summary>
/// Until when a moderator has muted the user (server time), and why.
/// </summary>
public class UserMuteState
{
    public double expireTime;
    public string reason;

    public bool IsBanned()
    {
        return expireTime > Utils.TimestampServer();
    }
}
