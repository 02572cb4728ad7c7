/*
 * Shows a small window naming one bank offer by its store title and price. Its buy button hides
 * the window and starts the purchase of that offer.
 */
using evbenia.UI;
using UnityEngine;

/// <summary>
/// Says that money lacks and offers one of the bank's offers of it.
/// </summary>
public class NTVBankThinInfoWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("NTVBankThinInfoWindow");

    [SerializeField]
    private UILabel _title;
    [SerializeField]
    private FastAndFuriousButton _buyButton;
    [SerializeField]
    private FastAndFuriousButton _closeButton;

    /// <summary>
    /// Carries the offer from Show to OnShow.
    /// </summary>
    private class Params : BaseWindowShowParams
    {
        public MetaItem BankItem;
    }

    public override int type
    {
        get { return windowType; }
    }

    public static void Show(MetaItem bankItem)
    {
        Create(windowType).Show(new Params { BankItem = bankItem });
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The queue item's user data is cast to Params, as Show passed it; data of any other type
        // would throw here.
        MetaItem bankItem = ((Params)BoundQueueItem.UserData).BankItem;
        _title.text = Lang.Text("window.bank_thin.title");
        _buyButton.Title = bankItem.TitleStore + "  " + bankItem.PriceText;
        _buyButton.Click = () =>
        {
            // The window hides first and the purchase sequence starts after. The close button and
            // Escape only hide.
            TryHide();
            MetaItem.ExecutePurchaseSequence(bankItem);
        };
        _closeButton.Click = TryHide;
        SubscribeToKeyCode(KeyCode.Escape, TryHide);
    }
}
