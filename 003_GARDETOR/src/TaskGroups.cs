/// <summary>
/// A task group record: an id, a title and an offer reward string.
/// </summary>
public class TaskGroups
{
    public int id;
    public string title;
    public string offerReward;
}
