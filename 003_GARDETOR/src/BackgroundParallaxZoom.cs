/// <summary>
/// Three parallax zoom settings, with None as the zero default value.
/// </summary>
public enum BackgroundParallaxZoom
{
	None,
	Original,
	Positive,
}
