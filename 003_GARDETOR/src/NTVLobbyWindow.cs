using evbenia.UI;

/// <summary>
/// The lobby's main window (the lobby itself is not in this repo).
/// </summary>
public class NTVLobbyWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVLobbyWindow");

    public override int type
    {
        get { return windowType; }
    }
}
