using evbenia.UI;
using PrideRen.EventModel;

/// <summary>
/// The lobby's screen (the lobby itself is not in this repo): active while its window is shown.
/// </summary>
public class LobbyScreen
{
    private static readonly LobbyScreen _instance = new LobbyScreen();

    public static LobbyScreen Get
    {
        get { return _instance; }
    }

    public bool isActiveScreen
    {
        get { return WindowManager.Get.WindowOfTypeIsOpen(LobbyWindow.windowType); }
    }
}

/// <summary>
/// Payload: whether the lobby's hero model is to be seen (a full-screen window hides it).
/// </summary>
public class LobbyHeroVisibilityEvent : CompositeEvent<bool>
{
}
