/// <summary>
/// An invitation into a clan, with its create and expire times and the clan's record.
/// </summary>
public class ClanInviteVO
{
    public int id;
    public double createTime;
    public double expireTime;
    public ClanData clanInfo;
}
