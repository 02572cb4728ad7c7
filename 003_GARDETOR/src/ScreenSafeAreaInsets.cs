/// <summary>
/// How far the screen's safe area stands in from its edges (ISystemInfoSource).
/// </summary>
public struct ScreenSafeAreaInsets
{
}
