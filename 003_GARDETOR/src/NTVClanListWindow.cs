/// <summary>
/// The clan list: the clans window on its search.
/// </summary>
public static class NTVClanListWindow
{
    public static void Show()
    {
        ClansWindow.Show(new ClansWindowShowParams(0));
    }
}
