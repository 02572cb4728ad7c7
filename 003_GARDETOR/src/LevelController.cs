/// <summary>
/// The level steps of the content by level type.
/// </summary>
public class LevelController
{
    private static readonly LevelController _instance = new LevelController();

    public static LevelController Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// The top step of the level type; null when the type has none.
    /// </summary>
    public UserLevelSteps GetMaxLevel(UserLevelTypes type)
    {
        UserLevelSteps max = null;
        foreach (UserLevelSteps step in ContentMap.Instance.userLevelSteps.GetObjects())
        {
            if (step.levelTypeId == (int)type && (max == null || step.level > max.level))
            {
                max = step;
            }
        }
        return max;
    }
}
