using evbenia.UI;

/// <summary>
/// The lobby's window (the lobby itself is not in this repo); the lobby's other windows open over it.
/// </summary>
public class LobbyWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("LobbyWindow");

    public override int type
    {
        get { return windowType; }
    }
}
