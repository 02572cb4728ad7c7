/// <summary>
/// Three minor steps: FadeIn is zero, Action one, FadeOut two.
/// </summary>
public enum ARTutorMinorStep
{
	FadeIn,
	Action,
	FadeOut,
}
