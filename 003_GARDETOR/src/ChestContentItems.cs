/// <summary>
/// These are the records of the content's chestContentItems table, kept by ContentMap.
/// </summary>
public class ChestContentItems
{
    public int id;
    public string title;
}
