/// <summary>
/// The signed-in user. CurrentUser is never null: it stays empty (IsValidUser false) until
/// UserDataMap.Load fills it.
/// </summary>
public class UserStorage
{
    private static readonly UserStorage _instance = new UserStorage();

    private readonly UserData _currentUser = new UserData();
    private readonly PartyLocator _currentParty = new PartyLocator();
    private readonly ClanViewController _currentClan = new ClanViewController();

    public static UserStorage Get
    {
        get { return _instance; }
    }

    public UserData CurrentUser
    {
        get { return _currentUser; }
    }

    public PartyLocator CurrentParty
    {
        get { return _currentParty; }
    }

    public ClanViewController CurrentClan
    {
        get { return _currentClan; }
    }
}
