/// <summary>
/// An item of the arsenal panel: the meta item with the category and visual kind it is shown
/// under, its notification flag, and the view's parameters by key.
/// </summary>
public class ArsenalMetaItem : MetaContentDataBase
{
    public static readonly int MetaItemKey = GenerateUniqueId();
    public static readonly int RealKey = GenerateUniqueId();
    public static readonly int FakeKey = GenerateUniqueId();
    public static readonly int PieceKey = GenerateUniqueId();
    public static readonly int RealSkinKey = GenerateUniqueId();
    public static readonly int FakeCountKey = GenerateUniqueId();
    public static readonly int PieceCountKey = GenerateUniqueId();
    public static readonly int PieceCapacityKey = GenerateUniqueId();

    private readonly int _uid = GenerateUniqueId();

    public ArsenalMetaItem(MetaItem metaItem, ArsenalCategory category, ItemVisualKind kind, IObservableElement<bool> hasNotification)
    {
        MetaItem = metaItem;
        Category = category;
        Kind = kind;
        HasNotification = hasNotification;
        SetParameter(MetaItemKey, metaItem);
    }

    public MetaItem MetaItem { get; private set; }

    public ArsenalCategory Category { get; private set; }

    public ItemVisualKind Kind { get; private set; }

    public IObservableElement<bool> HasNotification { get; private set; }

    public override int GetUniqueId()
    {
        return _uid;
    }
}
