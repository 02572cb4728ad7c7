/// <summary>
/// Profile menu sections, from Profile at 0 to RecentGames at 5.
/// </summary>
public enum NTVProfileMenuType
{
    Profile,
    PlayerInfo,
    Insignia,
    Achievements,
    Face,
    RecentGames
}
