/// <summary>
/// Four outline kinds numbered 0 to 3, with Ignore last.
/// </summary>
public enum AROutlineKind
{
	Default,
	Ally,
	Opponent,
	Ignore
}
