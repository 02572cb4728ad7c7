/// <summary>
/// The fight the player is in: its mode while one runs, none in the lobby.
/// </summary>
public class FightController
{
    private static readonly FightController _instance = new FightController();

    public IFightMode modeBehaviour;

    public static FightController Get
    {
        get { return _instance; }
    }
}
