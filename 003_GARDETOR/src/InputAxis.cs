/// <summary>
/// Integer indices 0 to 3 for the horizontal, vertical and mouse input axes.
/// </summary>
public static class InputAxis
{
    public const int HORIZONTAL = 0;
	public const int VERTICAL = 1;
	public const int MOUSE_X = 2;
	public const int MOUSE_Y = 3;
}
