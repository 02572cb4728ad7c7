/// <summary>
/// The icons of the game's own font, as characters for labels.
/// </summary>
public static class CustomFont
{
    public const string LevelIcon = "\ue001";
    public const string InfoIcon = "\ue002";
}
