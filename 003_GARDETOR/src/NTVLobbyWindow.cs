/// <summary>
/// The lobby window (LobbyWindow) under the name the context actions use.
/// </summary>
public static class NTVLobbyWindow
{
    public static readonly int windowType = LobbyWindow.windowType;
}
