using System;
using UnityEngine;

/// <summary>
/// One entry of an <see cref="InteractiveList{T}"/>, shown while loaded with its data; it tells of
/// clicks on its items.
/// </summary>
public abstract class InteractiveWrapperBase<T> : MonoBehaviour
{
    protected UIScrollView _parentScrollView;

    public abstract event Action<ArsenalInteractiveItem, bool> ItemClicked;

    public virtual void OnLoad(T data)
    {
        gameObject.SetActive(true);
    }

    public virtual void OnUnload()
    {
        gameObject.SetActive(false);
    }

    internal void SetParentScrollView(UIScrollView scrollView)
    {
        _parentScrollView = scrollView;
    }
}
