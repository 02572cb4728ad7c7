/*
 * Shop scroll entry for a chest window: hovering shows or hides the window's tooltip for this
 * store item, while clicks and the base tooltip are turned off. UpdateView adds an "xN" label and
 * extra time on top of the base view.
 */
using UnityEngine;

public class ChestScrollItem : ShopScrollItem
{
    public ChestWindow chestWindow;

    protected override void OnHover(bool isOver)
    {
        if (isOver) {
            chestWindow.tooltip.ShowTooltip(_storeItemId);
        }
        else {
            chestWindow.tooltip.HideTooltip();
        }
    }

    protected override void OnClick()
    {
    }

    public void UpdateView(int id, int slotId, int count, int time = 0)
    {
        UpdateView(id, slotId);

        // A count of 1 or less leaves the count label as the base UpdateView left it.
        if (count > 1) {
            itemCount.text ="x" + count;
            RSNGUITools.SetActive(itemCount.gameObject, true);
        }

        if (time > 0) SetAddingTime(time);
    }

    protected override void OnTooltip(bool show)
    {
    }

    protected override void ShowUnlocked(bool show, float itemAlpha = 1)
    {
        base.ShowUnlocked(show);
    }
}
