/*
 * Scroll-view data source that holds the current list of store ids, the store group and the
 * selected item id, and binds them to pooled ShopScrollItem widgets. SetData replaces the list,
 * resizes the view and scrolls to the selected entry, and UpdateWidget fills a widget whenever it
 * is shown and reapplies the selection. Other members find widgets by item id to refresh, select
 * or release them. UpdateWidgetByItemExpired swaps list entries for the store item that should now
 * be shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItemsPicker : MSScrollViewDataSource
{
    private int _slotId;
    /// <summary>
    /// Holds store ids, while _selectedId holds an item id compared against widget.itemId, with -1
    /// meaning none.
    /// </summary>
    private List<int> _dataList = new List<int>();
    private int _selectedId = -1;

    /// <summary>
    /// Tells each widget whether it was visible before its content is replaced.
    /// </summary>
    void SendHideMessage()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (widget != null)
            {
                widget.WasHidden(_widgets[i].isVisible);
            }
        }
    }

    public void SetData(List<int> dataList, int slotId, int selectedItemId = 0)
    {
        // Runs before the list is overwritten, so both calls act on the old content.
        SendHideMessage();
        StoreItemsController.Get.SendViewedItems();

        _dataList = dataList;
        _slotId = slotId;
        _selectedId = selectedItemId;
        SetItemsCount(_dataList.Count);

        if (_dataList != null && _widgets != null)
        {
            for (int i = 0; i < _widgets.Length; i++)
            {
                RSNGUITools.SetActive(_widgets[i].gameObject, i < _itemCount);
            }
        }

        // Finds the entry whose store item has the selected itemId. A miss (-1) is clamped to 0,
        // so the view starts at the top. Example: a match at index 4 gives Reset(count, 4).
        int currentItem = _dataList.FindIndex((x) =>
        {
            StoreItems storeItem = StoreItemsController.Get.GetStoreItem(x);
            return storeItem != null && storeItem.itemId == selectedItemId;
        });

        currentItem = Mathf.Max(0, currentItem);

        Reset(_dataList.Count, currentItem);
    }

    /// <summary>
    /// An index past the list leaves the widget's old view in place. Selection is only ever set to
    /// true here and never cleared.
    /// </summary>
    public override void UpdateWidget(int widgetIndex, int contentIndex)
    {
        ShopScrollItem widget = _widgets[widgetIndex].GetComponentInChildren<ShopScrollItem>();

        if (contentIndex < _dataList.Count)
        {
            int itemId = _dataList[contentIndex];
            widget.UpdateView(itemId, _slotId);
        }

        if (widget != null && _selectedId > 0 && widget.itemId == _selectedId)
        {
            widget.SetSelected(true, true, false);
        }

        base.UpdateWidget(widgetIndex, contentIndex);
    }

    public void ClearSelected()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (widget != null)
            {
                widget.SetSelected(false, false, false);
            }
        }
    }
    
    /// <summary>
    /// 0 is ignored. Any other id deselects every other widget and is remembered, so widgets drawn
    /// later are reselected in UpdateWidget.
    /// </summary>
    public void SetSelected(int itemId, bool processSelect = true, bool byClick = false)
    {
        if (itemId == 0)
        {
            return;
        }
        _selectedId = itemId;
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (widget != null)
            {
                widget.SetSelected(widget.itemId == itemId, processSelect, byClick);
            }
        }
    }
    
    public int GetSelectedId()
    {
        return _selectedId;
    }

    /// <summary>
    /// Only the first widget showing the item is refreshed.
    /// </summary>
    public void UpdateWidgetByItem(int itemId)
    {
        if (itemId == 0)
        {
            return;
        }
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (widget != null && widget.itemId == itemId)
            {
                widget.UpdateData();
                return;
            }
        }
    }

    public void UpdateWidgetByItemExpired(int itemId)
    {
        if (itemId == 0)
        {
            return;
        }
        // нужно проверить, что есть items на повышение текущего
        StoreItems properItem = StoreItemsController.Get.GetProperItemToShowInShop(itemId);
        // Runs only when the replacement has a positive defaultItemId. Every entry sharing that
        // defaultItemId is then swapped for properItem.id.
        if (properItem != null && properItem.defaultItemId > 0)
        {
            // поиск по имеющимся в списке итемам
            for (int i = 0; i < _dataList.Count; i++)
            {
                StoreItems storeItem = StoreItemsController.Get.GetStoreItem(_dataList[i]);
                
                bool isDefaultId = false;
                if (storeItem != null && storeItem.defaultItemId > 0)
                {
                    isDefaultId = properItem.defaultItemId == storeItem.defaultItemId;
                }
                if(isDefaultId)
                {
                    _dataList[i] = properItem.id;
                }
            }
        }
        
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            
            // Only the first widget matching CheckDefaultItem is handled. It is redrawn with the
            // replacement if that is now in the list, and otherwise just refreshed.
            if (widget != null && widget.CheckDefaultItem(itemId))
            {
                if (properItem != null && _dataList.Contains(properItem.id))
                {
                    widget.UpdateView(properItem.id, _slotId);
                }
                else
                {
                    widget.UpdateData();
                }
                return;
            }
        }
    }
    
    /// <summary>
    /// Makes the same defaultItemId-based swap as UpdateWidgetByItemExpired, but leaves the widgets
    /// unchanged.
    /// </summary>
    void CheckItemsToReplace(int newItemId)
    {
        StoreItems properItem = StoreItemsController.Get.GetProperItemToShowInShop(newItemId);
        // поиск по имеющимся в списке итемам
        for (int i = 0; i < _dataList.Count; i++)
        {
            StoreItems storeItem = StoreItemsController.Get.GetValidStoreItemByItemId(_dataList[i]);
            
            if (properItem != null && storeItem != null && 
                properItem.defaultItemId > 0 && storeItem.defaultItemId > 0 &&
                properItem.defaultItemId == storeItem.defaultItemId)
            {
                _dataList[i] = properItem.id;
            }
        }
    }
    

    /// <summary>
    /// Releases each widget's ShopScrollItem, while the data list and selection are kept.
    /// </summary>
    public void Release()
    {
        for (int i = 0; i < _widgets.Length; i++)
        {
            ShopScrollItem widget = _widgets[i].GetComponentInChildren<ShopScrollItem>();
            if (widget != null)
            {
                widget.Release();
            }
        }
    }
}
