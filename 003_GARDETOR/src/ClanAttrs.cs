/// <summary>
/// Holds a clan attribute key; a const is compiled into each caller.
/// </summary>
public static class ClanAttrs
{
	public const string MaxMembers = "maxMembers";
}
