/// <summary>
/// The content's items.
/// </summary>
public class ItemsController
{
    private static readonly ItemsController _instance = new ItemsController();

    public static ItemsController Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// The item of the id, or null.
    /// </summary>
    public Items GetItem(int id)
    {
        return ContentMap.Instance.itemsStorage.GetObjectByKey(id);
    }
}
