using evbenia.UI;

/// <summary>
/// The older chest window: its list's entries show their tooltip.
/// </summary>
public class ChestWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("ChestWindow");

    public ShopTooltipController tooltip;

    public override int type
    {
        get { return windowType; }
    }
}
