/// <summary>
/// Holds an ordered visual category with id, title, code and picture asset.
/// </summary>
public class ItemVisualCategory
{
    public int id;
    public string title;
    public int order;
    public string pictureAsset;
    public int code;
}
