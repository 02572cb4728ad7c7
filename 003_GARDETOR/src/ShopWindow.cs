using System.Linq;
using evbenia.UI;

/// <summary>
/// The older shop: the tabs of store items in the bottom panel, and tooltips of the item selected
/// (right), the item under the pointer (left), a slot's item and an expired item.
/// </summary>
public class ShopWindow : BaseWindow
{
    public static int windowType = windowTypesHash.GetHash("ShopWindow");

    public ShopBottomPanelController bottomPanelController;
    public ShopTooltipController rightTooltipController;
    public ShopTooltipController leftTooltipController;
    public ShopTooltipController slotTooltipController;
    public ShopTooltipController expiredTooltipController;

    /// <summary>
    /// The shop while it is shown, else null.
    /// </summary>
    public static ShopWindow Get
    {
        get { return WindowManager.Get.GetFirstShownWindowOfType(windowType) as ShopWindow; }
    }

    public override int type
    {
        get { return windowType; }
    }

    public static void Show()
    {
        Create(windowType).Show(null);
    }

    /// <summary>
    /// The item slots that the items of a tab's store group are worn in.
    /// </summary>
    public static int GetSlotIdByShopTab(int shopTab)
    {
        return StoreItemsController.Get.GetAllStoreItemsByStoreGroup(shopTab).Select(storeItem => ItemsController.Get.GetItem(storeItem.itemId))
            .Where(item => item != null).Aggregate(0, (slots, item) => slots | item.slotId);
    }

    protected override void OnShow()
    {
        base.OnShow();
        bottomPanelController.itemsController.Init();
    }

    protected override void OnHide(bool forced)
    {
        bottomPanelController.itemsController.Close();
        bottomPanelController.itemsController.Release();
        base.OnHide(forced);
    }
}
