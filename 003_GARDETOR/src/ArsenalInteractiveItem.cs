using System;
using UnityEngine;

/// <summary>
/// One item of the arsenal panel: its picture and title, a lock while not owned, and a frame when
/// chosen; a click chooses it.
/// </summary>
public class ArsenalInteractiveItem : MonoBehaviour
{
    [SerializeField]
    private UILabel _title;

    [SerializeField]
    private UITexture _picture;

    [SerializeField]
    private GameObject _lock;

    [SerializeField]
    private GameObject _selectedOwned;

    [SerializeField]
    private GameObject _selectedPreview;

    [SerializeField]
    private UIDragScrollView _dragScrollView;

    public event Action<ArsenalInteractiveItem, bool> ItemClicked = (item, reset) => { };

    public ArsenalMetaItem Item { get; private set; }

    public ArsenalKind Kind
    {
        get { return MetaItemVisualContentUtility.GetKindByItemVisualKind(Item.Kind); }
    }

    public void Init(ArsenalMetaItem item)
    {
        Item = item;
        _title.text = item.MetaItem.Title;
        _lock.SetActive(!item.MetaItem.IsOwned);
        evbenia.ImageLoader.SetImage(_picture, item.MetaItem.Skin != null ? item.MetaItem.Skin.iconAssetName : item.MetaItem.HUDIcon);
        SetSelection(false, false);
    }

    public void Deinit()
    {
        evbenia.ImageLoader.Cleanup(_picture);
    }

    public void SetScrollView(UIScrollView scrollView)
    {
        _dragScrollView.scrollView = scrollView;
    }

    /// <summary>
    /// Frames the item as chosen, as worn when owned and as a preview when not.
    /// </summary>
    public void SetSelection(bool selected, bool owned)
    {
        _selectedOwned.SetActive(selected && owned);
        _selectedPreview.SetActive(selected && !owned);
    }

    private void OnClick()
    {
        ItemClicked(this, false);
    }
}
