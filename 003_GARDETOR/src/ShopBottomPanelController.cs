using UnityEngine;

/// <summary>
/// The shop's bottom panel: the tabs of items, a part that slides in and out, and the fight
/// button, or for a selected item the user lacks the button that buys it.
/// </summary>
public class ShopBottomPanelController : MonoBehaviour
{
    public ShopItemsController itemsController;
    public UIAnimationController slidingPart;
    public GameObject fightButton;
    public FastAndFuriousButton buyButton;

    /// <summary>
    /// Shows or hides the sliding part; instant skips the animation.
    /// </summary>
    public void SlidePanel(bool shown, bool instant)
    {
        var state = shown ? UIAnimationState.UIAnimationStates.OnElementShow : UIAnimationState.UIAnimationStates.OnElementHide;
        if (instant)
        {
            slidingPart.SampleState(state, 1f);
        }
        else
        {
            slidingPart.PlayState(state);
        }
    }

    public void SetVisibleFightButton(bool visible)
    {
        fightButton.SetActive(visible);
        buyButton.gameObject.SetActive(!visible);
    }

    /// <summary>
    /// The fight button, unless the user lacks the item and the store offers it: then its price on
    /// the buy button.
    /// </summary>
    public void CheckFightButton(int itemId)
    {
        StoreItems offer = UserItemsController.Get.HasUserItem(itemId) ? null : StoreItemsController.Get.GetValidStoreItemByItemId(itemId);
        SetVisibleFightButton(offer == null);
        if (offer != null)
        {
            var item = new MetaItem(offer);
            buyButton.Title = item.PriceText;
            buyButton.Click = () => MetaItem.ExecutePurchaseSequence(item);
        }
    }
}
