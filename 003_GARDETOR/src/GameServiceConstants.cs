/// <summary>
/// Holds the welcome achievement id as a compile-time string constant.
/// </summary>
public static class GameServiceConstants
{
	public const string AchievementWelcome = "YOUR_ACHIEVEMENT_WELCOME_ID";
}
