/// <summary>
/// Insignia layer groups: symbol, foreground and background, numbered 0 to 2.
/// </summary>
public enum InsigniaConstructorGroup
{
    Symbol,
    ForeGround,
    BackGround
}
