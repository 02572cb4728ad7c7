/*
 * Scroll-view data source listing chest items for one slot. SetData stores the list and slot, sets
 * the item count, activates only the first _itemCount widgets, enables dragging when items nearly
 * fill the widgets, and resets the view. UpdateWidget fills each recycled widget's ChestScrollItem
 * from its content index and highlights it when its itemId matches _selectedId. The selection,
 * update and release methods walk the widgets for ShopScrollItem components.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestItemPicker : MSScrollViewDataSource
{

    private int _slotId;
    private List<ChestItemData> _dataList = new List<ChestItemData>();
    /// <summary>
    /// -1 means nothing is selected; UpdateWidget only highlights for ids above 0.
    /// </summary>
    private int _selectedId = -1;

    public void SetData(List<ChestItemData> dataList, int slotId)
    {
        _dataList = dataList;

        _slotId = slotId;
        
        SetItemsCount(_dataList.Count);

        //recount count items
        if (_dataList != null && _widgets != null)
        {
            for (int i = 0; i < _widgets.Length; i++)
            {
                RSNGUITools.SetActive(_widgets[i].gameObject, i < _itemCount);
            }
        }

        //recount drag
        if (_dataList != null && _widgets != null)
        {
            // With 5 widgets, dragging turns on at 4 or more items and off at 3 or fewer.
            bool drag = _itemCount >= _widgets.Length - 1;
            scrollView.draggablePanel.dragEnabled = drag;
        }

        Reset(_dataList.Count, 0);
    }

    public override void UpdateWidget(int widgetIndex, int contentIndex)
    {
        var chestScrollItem = _widgets[widgetIndex].GetComponentInChildren<ChestScrollItem>();

        // Widgets whose index lies past the end of the list get no new data.
        if (contentIndex < _dataList.Count)
        {
            int id = _dataList[contentIndex].id;
            chestScrollItem.UpdateView(id, _slotId, _dataList[contentIndex].count,_dataList[contentIndex].time); 
        }
        
        if (chestScrollItem != null && _selectedId > 0 && chestScrollItem.itemId == _selectedId)
        {
            chestScrollItem.SetSelected(true, true);
        }
        
        base.UpdateWidget(widgetIndex, contentIndex);
    }

    public void ClearSelected()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            var scrollItem = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (scrollItem != null)
            {
                scrollItem.SetSelected(false, false);
            }
        }
    }

    public void SetSelected(int itemId, bool processSelect = true)
    {
        // An id of 0 is ignored and the stored selection stays as it was.
        if (itemId == 0) return;
        
        _selectedId = itemId;
        for (int i = 0; i < _widgets.Length; i++)
        {
            var scrollItem = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (scrollItem != null)
            {
                // Selects the matching item and deselects every other one, passing processSelect
                // through.
                scrollItem.SetSelected(scrollItem.itemId == itemId, processSelect);
            }
        }
    }

    public int GetSelectedId()
    {
        return _selectedId;
    }

    public void UpdateWidgetByItem(int itemId)
    {
        if (itemId == 0) return;

        for (int i = 0; i < _widgets.Length; i++)
        {
            var scrollItem = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (scrollItem != null && scrollItem.itemId == itemId)
            {
                scrollItem.UpdateData();
                // Stops at the first widget showing that item.
                break;
            }
        }
    }

    public void Release()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            var scrollItem = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (scrollItem != null)
            {
                scrollItem.Release();
            }
        }
    }

}
