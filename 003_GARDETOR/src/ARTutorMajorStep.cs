/// <summary>
/// Five major tutorial steps, numbered 0 to 4 from SurfaceSearching to Finishing.
/// </summary>
public enum ARTutorMajorStep
{
	SurfaceSearching,
	DoubleTapping,
	Navigation,
	Scaling,
	Finishing
}
