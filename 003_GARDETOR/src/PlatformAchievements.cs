/// <summary>
/// A platform achievement's record, tied to a task and sort order.
/// </summary>
public class PlatformAchievements
{
    public int id;
    public string title;
    public string bundle;
    public int taskId;
    public int order;
}
