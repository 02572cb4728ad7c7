using GARDETOR.GOB;

/// <summary>
/// The user's clan as the user sees it.
/// </summary>
public class ClanViewController
{
    /// <summary>
    /// The clan the user is in, null outside one.
    /// </summary>
    public UserClanData Clan;

    public bool isClanMember
    {
        get { return Clan != null; }
    }

    public bool isClanLeader
    {
        get { return Clan != null && Clan.leaderId == UserStorage.Get.CurrentUser.id; }
    }
}
