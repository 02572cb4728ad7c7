/// <summary>
/// Holds an item slot record. DefaultItem resolves defaultTplId in ContentMap's item storage on
/// every read, the same lookup ItemsController.GetItem makes.
/// </summary>
public class ItemSlots
{
    public string title;
    public int code;
    public int uniqueCacheId;
    public int rotationOrder;
    public bool hideInUI;
    public int defaultTplId;
    public int visualKindLink;
    public int changePriority;

    /// <summary>
    /// What the slot shows while empty.
    /// </summary>
    public Items DefaultItem
    {
        get { return ContentMap.Instance.itemsStorage.GetObjectByKey(defaultTplId); }
    }
}
