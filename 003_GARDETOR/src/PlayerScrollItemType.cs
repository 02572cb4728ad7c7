/// <summary>
/// Player list row kinds: default, ally team and enemy team.
/// </summary>
public enum PlayerScrollItemType { DEFAULT, ALLY_TEAM, ENEMY_TEAM }
