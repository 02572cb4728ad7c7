using evbenia.UI;
using PrideRen.EventModel;

/// <summary>
/// The lobby's window (the lobby itself is not in this repo); the lobby's other windows open over it.
/// The start shows it once the user's data is in; showing it publishes ShowedLobbyEvent.
/// </summary>
public class LobbyWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("LobbyWindow");

    public override int type
    {
        get { return windowType; }
    }

    public static void Show()
    {
        Create(windowType).Show(null);
    }

    protected override void OnShow()
    {
        base.OnShow();
        GlobalEvents.GetEvent<ShowedLobbyEvent>().Publish();
    }
}
