/// <summary>
/// Two fight types: DEFAULT is zero and TEAM is one.
/// </summary>
public enum FightType
{
	DEFAULT,
	TEAM
}
