/*
 * Opens the store window through the window system. On show it reads the view model from the bound
 * queue item and titles the window. It then clones the hidden template button once per offer into
 * the grid, labels each clone with the offer's store title and price, and wires it to buy that
 * offer. The close button and Escape both hide the window.
 */
using evbenia.UI;
using GARDETOR.GOB.Store;
using UnityEngine;

/// <summary>
/// A store list (its view model's title and offers, one button each with title and price); a
/// button's click is the view model's buy.
/// </summary>
public class HalloStoreWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("HalloStoreWindow");

    [SerializeField]
    private UILabel _title;
    [SerializeField]
    private UIGrid _grid;
    [SerializeField]
    private FastAndFuriousButton _itemPrefab;
    [SerializeField]
    private FastAndFuriousButton _closeButton;

    public override int type
    {
        get { return windowType; }
    }

    public static void Show(HalloStoreWindowParams windowParams)
    {
        Create(windowType).Show(windowParams);
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The cast throws if the queue item's user data is not a HalloStoreWindowParams.
        StoreListViewModel viewModel = ((HalloStoreWindowParams)BoundQueueItem.UserData).ViewModel;
        _title.text = viewModel.Title;
        _itemPrefab.gameObject.SetActive(false);
        foreach (MetaItem item in viewModel.GetItems())
        {
            FastAndFuriousButton button = Instantiate(_itemPrefab, _grid.transform);
            button.gameObject.SetActive(true);
            button.Title = item.TitleStore + "  " + item.PriceText;
            button.Click = () => viewModel.ClickedBuyButton(item);
        }
        _grid.Reposition();
        _closeButton.Click = TryHide;
        SubscribeToKeyCode(KeyCode.Escape, TryHide);
    }
}
