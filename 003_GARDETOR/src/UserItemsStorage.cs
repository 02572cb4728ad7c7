/// <summary>
/// The user's items by their id, also found by item template.
/// </summary>
public class UserItemsStorage : ObjectStorage<string, UserItemData>
{
    public readonly UniqueIndex<int, UserItemData> itemTplIdIndex;
    public readonly MultiIndex<int, UserItemData> itemTplIdIndexMult;

    public UserItemsStorage() : base((key, item) => item.id)
    {
        itemTplIdIndex = AddIndex(new UniqueIndex<int, UserItemData>(item => item.itemTplId));
        itemTplIdIndexMult = AddIndex(new MultiIndex<int, UserItemData>(item => item.itemTplId));
    }

    public static UserItemsStorage Get
    {
        get { return UserDataMap.Instance.userItemsStorage; }
    }
}
