using evbenia.UI;

/// <summary>
/// The window of an item's skins; the shop keeps its bottom panel while it is open.
/// </summary>
public class SkinWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("SkinWindow");

    public override int type
    {
        get { return windowType; }
    }
}
