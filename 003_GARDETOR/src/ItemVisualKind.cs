/// <summary>
/// Holds a visual kind with title, order, category id and not-owned text.
/// </summary>
public class ItemVisualKind
{
    public int id;
    public string title;
    public int order;
    public int categoryId;
    public string notOwnedText;
    public int realCode;
}
