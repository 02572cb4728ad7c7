/*
 * Fills a grid inside a scroll view with one wrapper per data entry, made from the prefab a
 * subclass supplies. It forwards each wrapper's item clicks and the scroll view's drag start
 * through its own events. Alocate hooks the drag start, and Dealocate tears down the wrappers
 * before unhooking it. Reload destroys every existing wrapper and builds fresh ones, so no wrapper
 * is kept across loads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolled column of wrappers, one per data entry, made from the wrapper prefab; it passes on
/// their item clicks and the start of a drag.
/// </summary>
public abstract class InteractiveList<T> : MonoBehaviour
{
    [SerializeField]
    private UIScrollView _scrollView;

    [SerializeField]
    private UIGrid _content;

    private readonly List<InteractiveWrapperBase<T>> _wrappers = new List<InteractiveWrapperBase<T>>();

    /// <summary>
    /// Both events start with an empty handler, so raising them needs no null check.
    /// </summary>
    public event Action<ArsenalInteractiveItem, bool> ItemClicked = (item, reset) => { };
    public event Action DragStarted = () => { };

    public List<InteractiveWrapperBase<T>> Wrappers
    {
        get { return _wrappers; }
    }

    protected abstract InteractiveWrapperBase<T> GetWrapperPrefab();

    public void Alocate()
    {
        _scrollView.onDragStarted += OnDragStarted;
    }

    public void Dealocate()
    {
        Unload();
        _scrollView.onDragStarted -= OnDragStarted;
    }

    public void Reload(List<T> content)
    {
        Unload();
        foreach (T data in content)
        {
            InteractiveWrapperBase<T> wrapper = Instantiate(GetWrapperPrefab(), _content.transform);
            wrapper.SetParentScrollView(_scrollView);
            wrapper.ItemClicked += OnItemClicked;
            wrapper.OnLoad(data);
            _wrappers.Add(wrapper);
        }
        _content.Reposition();
    }

    private void Unload()
    {
        foreach (InteractiveWrapperBase<T> wrapper in _wrappers)
        {
            // Unhooking before the destroy stops a destroyed wrapper from keeping this list's
            // handler.
            wrapper.ItemClicked -= OnItemClicked;
            wrapper.OnUnload();
            Destroy(wrapper.gameObject);
        }
        _wrappers.Clear();
    }

    private void OnItemClicked(ArsenalInteractiveItem item, bool reset)
    {
        ItemClicked(item, reset);
    }

    private void OnDragStarted()
    {
        DragStarted();
    }
}
