/// <summary>
/// Eight parallax anchor positions; None is zero and is therefore the default.
/// </summary>
public enum BackgroundParallaxPosition
{
	None,
	Center,
	NearLeftTop,
	NearRightTop,
	NearLeftBottom,
	NearRightBottom,
	NearLeft,
	NearRight,
}
