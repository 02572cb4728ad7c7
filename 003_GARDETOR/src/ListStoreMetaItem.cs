/// <summary>
/// An offer of a store list, with the item the list is for (a store list's target item).
/// </summary>
public class ListStoreMetaItem : HalloStoreMetaItem
{
    public ListStoreMetaItem(MetaItem metaItem, MetaItem targetItem) : base(metaItem)
    {
        TargetItem = targetItem;
    }

    public MetaItem TargetItem { get; private set; }
}
