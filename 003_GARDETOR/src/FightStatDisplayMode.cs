/// <summary>
/// Two fight stat display modes; FightStats is zero, the default value.
/// </summary>
public enum FightStatDisplayMode
{
	FightStats,
	BonusRewards
}
