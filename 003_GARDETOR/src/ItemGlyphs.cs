/// <summary>
/// Links an item id to a character code under its own id.
/// </summary>
public class ItemGlyphs
{
    public int id;
    public int itemId;
    public int charCode;
}
