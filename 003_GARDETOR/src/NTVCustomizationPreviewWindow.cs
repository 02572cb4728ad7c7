/*
 * Opens a preview of one store item. NTVCustomizationPreviewWindowParams carries the item and an
 * event flag from Show to OnShow. OnShow fills the title, picture and price and wires the buttons.
 */
using evbenia.UI;
using GARDETOR.GOB.UI;
using UnityEngine;

/// <summary>
/// Both values are set once in the constructor and can only be read after that.
/// </summary>
public sealed class NTVCustomizationPreviewWindowParams : BaseWindowShowParams
{
    public NTVCustomizationPreviewWindowParams(MetaItem item, bool isEvent)
    {
        Item = item;
        IsEvent = isEvent;
    }

    public MetaItem Item { get; private set; }

    public bool IsEvent { get; private set; }
}

/// <summary>
/// A store offer up close: its title and picture, and a button with its price that buys it; an
/// event's offer takes the event's colours.
/// </summary>
public class NTVCustomizationPreviewWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVCustomizationPreviewWindow");

    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private UITexture _picture;

    [SerializeField]
    private FastAndFuriousButton _buyButton;

    [SerializeField]
    private FastAndFuriousButton _closeButton;

    public override int type
    {
        get { return windowType; }
    }

    public static void Show(MetaItem item, bool isEvent)
    {
        Create(windowType).Show(new NTVCustomizationPreviewWindowParams(item, isEvent));
    }

    protected override void OnShow()
    {
        base.OnShow();
        var windowParams = (NTVCustomizationPreviewWindowParams)showParams;
        MetaItem item = windowParams.Item;
        EventDecorations decorations = GameEventsController.Get.Decorations;
        // The window's style comes from the current event decorations only when the flag is set
        // and the decorations are not null. Otherwise the default style stays.
        if (windowParams.IsEvent && decorations != null)
        {
            Style.DataSource = EventStyleFactory.CreateStyleDataSource(decorations);
        }
        _title.text = item.TitleStore;
        evbenia.ImageLoader.SetImage(_picture, item.Item.pictureAssetName);
        _buyButton.Title = item.PriceText;
        // The buy button does not hide the window at once. TryHide is handed to the purchase
        // sequence instead, while the close button and Escape hide directly.
        _buyButton.Click = () => MetaItem.ExecutePurchaseSequence(item, TryHide);
        _closeButton.Click = TryHide;
        SubscribeToKeyCode(KeyCode.Escape, TryHide);
    }
}
