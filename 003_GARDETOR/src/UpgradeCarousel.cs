using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The upgrade window's row of grades: one UpgradeWidget for each content, one of them chosen (by
/// ScrollToItem or a click), which ContentChosen reports.
/// </summary>
public class UpgradeCarousel : MonoBehaviour
{
    [SerializeField]
    private UpgradeWidget _widgetPrefab;
    [SerializeField]
    private UIGrid _grid;

    private readonly List<UpgradeWidget> _widgets = new List<UpgradeWidget>();
    private UpgradeWidget _chosen;

    public event Action<ScrollerContainerBase> ContentChosen = delegate { };

    public void Allocate()
    {
        _widgetPrefab.gameObject.SetActive(false);
    }

    public void Deallocate()
    {
        foreach (UpgradeWidget widget in _widgets)
        {
            widget.Hide();
            Destroy(widget.gameObject);
        }
        _widgets.Clear();
        _chosen = null;
    }

    /// <summary>
    /// Shows the contents in place of the ones shown, and chooses the target.
    /// </summary>
    public void Reload(List<IMetaContentData> contents, UpgradeMetaContent target)
    {
        Deallocate();
        foreach (IMetaContentData content in contents)
        {
            UpgradeWidget widget = Instantiate(_widgetPrefab, _grid.transform);
            widget.gameObject.SetActive(true);
            widget.Show(content);
            widget.Clicked += Choose;
            _widgets.Add(widget);
        }
        _grid.Reposition();
        ScrollToItem(target);
    }

    /// <summary>
    /// Chooses the widget with the target's content, else the last one before it.
    /// </summary>
    public void ScrollToItem(UpgradeMetaContent target)
    {
        UpgradeWidget nearest = null;
        foreach (UpgradeWidget widget in _widgets)
        {
            if (nearest == null || widget.GetContent().GetUniqueId() <= target.GetUniqueId())
            {
                nearest = widget;
            }
        }
        if (nearest != null)
        {
            Choose(nearest);
        }
    }

    public ScrollerContainerBase GetNearestContainer()
    {
        return _chosen;
    }

    private void Choose(UpgradeWidget widget)
    {
        _chosen = widget;
        ContentChosen(widget);
    }
}
