/// <summary>
/// The game's text and widget colours.
/// </summary>
public static class GameColors
{
    public static readonly LazyColor GreenStyle = new LazyColor("5fd35f");
    public static readonly LazyColor RedStyle = new LazyColor("e84a4a");
}
