/// <summary>
/// A player to invite into the user's clan.
/// </summary>
public class ClanInviteData
{
    public ClanInviteData(UserPubDataVO pubData, bool fromProfile)
    {
        PubData = pubData;
        FromProfile = fromProfile;
    }

    public UserPubDataVO PubData { get; private set; }
    public bool FromProfile { get; private set; }
}
