/*
 * Renders one quality tier of the arsenal as a section: a localized, colored title, an owned/total
 * counter, and a grid of item views spawned from a shared pool. OnLoad fills the header, claims
 * the reset button if the panel's first-category flag is still set, spawns one view per entry, and
 * sizes the widget for rows of four. Item clicks and reset clicks are both forwarded through
 * ItemClicked. A global CustomizableItemChosenEvent shows or hides the reset button. OnUnload
 * removes the subscriptions and recycles every spawned view back to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class ArsenalInteractiveWrapper : InteractiveWrapperBase<ArsenalInteractiveData>
{
    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check.
    /// </summary>
    public override event Action<ArsenalInteractiveItem, bool> ItemClicked = (a, b) => { };

    public ArsenalInteractiveItem _selectedFromStart;
    private List<ArsenalInteractiveItem> _items = new List<ArsenalInteractiveItem>();
    /// <summary>
    /// Height added per row of four items.
    /// </summary>
    private int _lineSize = 300;
    /// <summary>
    /// Fixed height reserved for the title and counter.
    /// </summary>
    private int _headerSize = 150; 

    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private UIBadgeWidget _title;

    [SerializeField]
    private UIBadgeWidget _counter;

    [SerializeField]
    private UIWidget _widget;

    public FastAndFuriousButton _resetButton;
    public UISprite _resetBG;

    private ArsenalInteractiveData _data;

    /// <summary>
    /// Set by UpdateGrid; when true the reset button occupies one grid cell, so UpdateWrapperSize
    /// counts it as an extra item.
    /// </summary>
    private bool _firstCategoryWrapper = false;

    protected abstract ArsenalInteractiveItem GetInteractiveItemPrefab(ArsenalMetaItem metaContent);

    public List<ArsenalInteractiveItem> Items
    {
        get
        {
            return _items;
        }
    }

    /// <summary>
    /// Loads the UI, then subscribes to the global event. OnUnload unsubscribes, so each load must
    /// be paired with one unload.
    /// </summary>
    public override void OnLoad(ArsenalInteractiveData data)
    {
        base.OnLoad(data);
        _data = data;
        LoadData(_data);
        PrideRen.EventModel.GlobalEvents.GetEvent<CustomizableItemChosenEvent>().Subscribe(OnCustomizableItemChosenEvent);
    }

    /// <summary>
    /// A true value shows the reset button and enables it; false hides its background and disables
    /// it.
    /// </summary>
    private void OnCustomizableItemChosenEvent(bool reset)
    {
        if (reset)
        {
            _resetBG.alpha = 1f;
            _resetButton.enabled = true;
        }
        else
        {
            _resetBG.alpha = 0f;
            _resetButton.enabled = false;
        }
    }

    /// <summary>
    /// UpdateGrid must run before UpdateWrapperSize, because the size uses the
    /// _firstCategoryWrapper flag that UpdateGrid sets.
    /// </summary>
    private void LoadData(ArsenalInteractiveData data)
    {
        UpdateTitle(data);
        UpdateCounter(data);
        UpdateResetButton(data);
        UpdateGrid(data);
        UpdateWrapperSize(data);
    }

    private void UpdateResetButton(ArsenalInteractiveData data)
    {
        // Adds a handler on every load. OnUnload removes one.
        _resetButton.Click += OnResetClicked;
    }

    private void OnResetClicked()
    {
        // Sends the first item so the receiver can read its kind. If the tier is empty, null is
        // sent.
        ArsenalInteractiveItem removeItem = Items.Count > 0 ? Items[0] : null;
        ItemClicked(removeItem, true);
    }

    private void UpdateWrapperSize(ArsenalInteractiveData data)
    {
        int total = data.Content.Count + (_firstCategoryWrapper ? 1 : 0);
        int lines = total / 4 + (total % 4 == 0 ? 0 : 1);
        int linesH = lines * _lineSize;
        int empty = (linesH == 0) ? _lineSize : 0;

        _widget.height = linesH + _headerSize + empty;
    }

    private void UpdateGrid(ArsenalInteractiveData data)
    {
        // Only the first wrapper to load sees the flag. It clears the flag so later wrappers park
        // and hide the button instead.
        if (data.PanelBox.FirstCategory)
        {
            _firstCategoryWrapper = true;
            _resetButton.transform.SetParent(_grid.transform);
            _resetButton.SafeSetActive(true);
            data.PanelBox.FirstCategory = false;
        }
        else
        {
            _resetButton.transform.SetParent(null);
            _resetButton.SafeSetActive(false);
            _firstCategoryWrapper = false;
        }

        foreach (ArsenalMetaItem metaContent in data.Content)
        {
            var interactiveItemPrefab = GetInteractiveItemPrefab(metaContent);
            // Views come from the panel's shared pool and must be recycled in OnUnload, not
            // destroyed.
            var interactiveItem = data.InitedPool.Spawn(interactiveItemPrefab.gameObject).GetComponent<ArsenalInteractiveItem>();
            interactiveItem.SetScrollView(_parentScrollView);
            interactiveItem.transform.SetParent(_grid.transform);
            interactiveItem.transform.localPosition = Vector3.zero;
            interactiveItem.transform.localRotation = Quaternion.identity;
            interactiveItem.transform.localScale = Vector3.one;
            interactiveItem.Init(metaContent);
            interactiveItem.ItemClicked += OnItemItemClicked;
            _items.Add(interactiveItem);
        }

        // Forces the grid to lay out the newly parented children at once.
        _grid.repositionNow = true;
        _grid.Reposition();
    }

    private void OnItemItemClicked(ArsenalInteractiveItem item, bool reset)
    {
        ItemClicked(item, reset);
    }

    private void UpdateCounter(ArsenalInteractiveData data)
    {
        int owned = GetContentOwnedCount(data);
        // For example, "3/7" when 3 of 7 entries are owned.
        _counter.Text = string.Format("{0}/{1}", owned, data.Content.Count);
    }

    private int GetContentOwnedCount(ArsenalInteractiveData data)
    {
        int count = 0;
        foreach (var item in data.Content)
        {
            if (item.MetaItem.IsOwned)
            {
                count++;
            }
        }

        return count;
    }

    private void UpdateTitle(ArsenalInteractiveData data)
    {
        _title.Text = ItemQualityUtility.GetLocalizedNameForSkinsKind(data.Kind);
        _title.Color = data.Kind.QualityColorText;
    }

    /// <summary>
    /// Detaches click handlers before recycling, so a pooled view reused elsewhere does not keep
    /// calling this wrapper.
    /// </summary>
    public override void OnUnload()
    {
        base.OnUnload();

        foreach (var item in _items)
        {
            item.ItemClicked -= OnItemItemClicked;
            item.Deinit();
            item.gameObject.Recycle();
        }

        if (_resetButton != null)
        {
            _resetButton.Click -= OnResetClicked;
        }

        PrideRen.EventModel.GlobalEvents.GetEvent<CustomizableItemChosenEvent>().Unsubscribe(OnCustomizableItemChosenEvent);
        _items.Clear();
    }
}
