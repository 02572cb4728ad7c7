/*
 * Reaches the user's clan and party through UserStorage's current controllers, looked up on each
 * access; clanData and partyData read from them.
 */
using GARDETOR.GOB;

public partial class UserData
{
    public ClanViewController clanController
    {
        get { return UserStorage.Get.CurrentClan; }
    }

    public PartyLocator partyController
    {
        get { return UserStorage.Get.CurrentParty; }
    }

    public UserClanData clanData
    {
        get { return clanController.clanData; }
    }

    public UserPartyData partyData
    {
        get { return partyController.PartyData; }
    }
}
