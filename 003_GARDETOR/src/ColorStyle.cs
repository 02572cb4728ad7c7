/// <summary>
/// The colours of a style (IColorStyle.GetColor) that widgets use.
/// </summary>
public static class ColorStyle
{
    public const int Lead = 0;
    public const int Secondary = 1;
}
