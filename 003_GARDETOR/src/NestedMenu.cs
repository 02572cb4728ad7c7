using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A menu of headers, each with optional sub-elements that show while it is selected. Elements are
/// copies of ElementPrefab laid out by Grid; selecting one (by click or SelectElement) reports the
/// header change and the click.
/// </summary>
public class NestedMenu : MonoBehaviour
{
    public NestedMenuElement ElementPrefab;
    public UIGrid Grid;

    private readonly List<NestedMenuElement> _headers = new List<NestedMenuElement>();
    private readonly List<List<NestedMenuElement>> _subElements = new List<List<NestedMenuElement>>();
    private Action<int, int> _onClick;
    private Action<bool, bool, NestedMenuElement> _onHeaderChange;

    public int SelectedIndex { get; private set; } = -1;

    /// <summary>Builds count headers, and subCount(i) sub-elements under header i. onSetup gets (i, j, element),
    /// j being -1 for a header. A selected index of 0 or more is selected at the end.</summary>
    public void Initialize(int count, Action<int, int, NestedMenuElement> onSetup, Action<int, int> onClick,
        Action<bool, bool, NestedMenuElement> onHeaderChange, Func<int, int> subCount = null, int selected = -1,
        int selectedSub = -1, bool instant = false)
    {
        NGUITools.DestroyChildren(Grid.transform);
        _headers.Clear();
        _subElements.Clear();
        SelectedIndex = -1;
        _onClick = onClick;
        _onHeaderChange = onHeaderChange;
        for (int i = 0; i < count; i++)
        {
            _headers.Add(CreateElement(i, -1, onSetup));
            var subs = new List<NestedMenuElement>();
            for (int j = 0, subsCount = subCount != null ? subCount(i) : 0; j < subsCount; j++)
            {
                var sub = CreateElement(i, j, onSetup);
                sub.gameObject.SetActive(false);
                subs.Add(sub);
            }
            _subElements.Add(subs);
        }
        Grid.Reposition();
        if (selected >= 0)
        {
            SelectElement(selected, selectedSub, instant);
        }
    }

    /// <summary>Selects header index (and its sub-element subIndex, if it has one) and reports the click;
    /// instant skips the change animation, of which there is none here.</summary>
    public void SelectElement(int index, int subIndex, bool instant)
    {
        if (SelectedIndex >= 0 && SelectedIndex != index)
        {
            _subElements[SelectedIndex].ForEach(e => e.gameObject.SetActive(false));
            _onHeaderChange?.Invoke(false, false, _headers[SelectedIndex]);
        }
        SelectedIndex = index;
        var subs = _subElements[index];
        subs.ForEach(e => e.gameObject.SetActive(true));
        _onHeaderChange?.Invoke(true, subs.Count > 0, _headers[index]);
        Grid.Reposition();
        _onClick?.Invoke(index, subIndex >= 0 && subIndex < subs.Count ? subIndex : -1);
    }

    private NestedMenuElement CreateElement(int index, int subIndex, Action<int, int, NestedMenuElement> onSetup)
    {
        var element = Instantiate(ElementPrefab, Grid.transform);
        element.Bind(this, index, subIndex);
        onSetup?.Invoke(index, subIndex, element);
        return element;
    }
}
