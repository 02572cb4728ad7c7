/*
 * Wraps a MetaItem as meta content by storing it in the inherited parameter table under a key
 * generated once per class, and reports the wrapped store item's id as its unique id.
 */
using PrideRen.NetModule.StreamTransport;

public class HalloStoreMetaItem : MetaContentDataBase
{
    public static readonly int MetaItemKey = MetaContentDataBase.GenerateUniqueId();

    MetaItem _metaItem;

    public HalloStoreMetaItem(MetaItem metaItem)
    {
        _metaItem = metaItem;
        _parameters.Add(MetaItemKey, _metaItem);
    }

    public MetaItem GetMetaItem()
    {
        return GetParameter<MetaItem>(MetaItemKey);
    }

    public override int GetUniqueId()
    {
        return _metaItem.StoreItem.id;
    }
}
