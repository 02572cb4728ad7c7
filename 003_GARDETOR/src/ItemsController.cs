/// <summary>
/// The item templates of the content.
/// </summary>
public class ItemsController
{
    private static readonly ItemsController _instance = new ItemsController();

    public static ItemsController Get
    {
        get { return _instance; }
    }

    public Items GetItem(int itemId)
    {
        return ContentMap.Instance.itemsStorage.GetObjectByKey(itemId);
    }
}
