/// <summary>
/// The shared tooltip: a text while the pointer is over, nothing otherwise.
/// </summary>
public static class MSTooltip
{
    public static void Toggle(bool isOver, string text)
    {
        UITooltip.Show(isOver ? text : null);
    }

    public static void Hide()
    {
        UITooltip.Show(null);
    }
}
