/// <summary>
/// Level types with explicit values: BASE_LEVEL is 100 and LEAGUE is 1500 + 161 = 1661.
/// </summary>
public enum UserLevelTypes
{
    BASE_LEVEL = 100,
    LEAGUE = 1500 + 161,
}
