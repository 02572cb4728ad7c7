/// <summary>
/// The game's text and widget colours.
/// </summary>
public static class GameColors
{
    /// <summary>
    /// Each style is built from a six-digit hexadecimal colour string with no leading hash; the
    /// styles differ only in that string.
    /// </summary>
    public static readonly LazyColor GreenStyle = new LazyColor("5fd35f");
    public static readonly LazyColor RedStyle = new LazyColor("e84a4a");
    public static readonly LazyColor BlueStyle = new LazyColor("3fa9f5");
    public static readonly LazyColor GrayStyle = new LazyColor("8c8c8c");
    public static readonly LazyColor YellowStyle = new LazyColor("ffd200");
}
