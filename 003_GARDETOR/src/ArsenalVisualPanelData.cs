/// <summary>
/// What an arsenal panel shows: the category, the visual kind and the item worked on.
/// </summary>
public class ArsenalVisualPanelData
{
    public ArsenalVisualPanelData(ArsenalCategory category, ItemVisualKind kind, MetaItem workItem)
    {
        Category = category;
        Kind = kind;
        WorkItem = workItem;
    }

    public ArsenalCategory Category { get; private set; }

    public ItemVisualKind Kind { get; private set; }

    public MetaItem WorkItem { get; private set; }
}
