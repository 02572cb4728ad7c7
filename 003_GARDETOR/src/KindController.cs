/*
 * Builds and manages a row of selectable kind elements under a UIGrid, taking them from a scroller
 * pool. UpdateKindVisual rebuilds the row when the category changes and otherwise only moves the
 * selection. A click on an element is filtered by a tap timer and by the last clicked kind; an
 * accepted click marks the previous element watched and raises KindClick. Init has to run first,
 * since it creates the pool and the timer that Update ticks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class KindController<TVisualCategory, TKind> : MonoBehaviour
{
    public event Action<TKind> KindClick = a => { };

    private UIGrid _contentCrid;
    public List<KindElement<TKind>> _kindElements;

    private INotificationHub _notificationHub;
    private IScrollerPool _pool;

    private TKind _oldKind;
    private bool _oldKindHasValue;
    private TapTimer _tapTimer;
    private KindElement<TKind> _oldKindElement;
    private TVisualCategory _category;
    private bool _categoryHasValue;

    protected abstract KindElement<TKind> GetKindElementPrefab();

    protected void Awake()
    {
        _contentCrid = GetComponent<UIGrid>();
    }

    protected void Update()
    {
        _tapTimer.Update(Time.deltaTime);
    }

    /// <summary>
    /// Preloads preloadCount elements of the prefab, and makes a ScrollerPool when none is passed.
    /// The TapTimer gets 0.3 and is fed Time.deltaTime each Update.
    /// </summary>
    public void Init(INotificationHub notificationHub, int preloadCount = 1, IScrollerPool scrollerPool = null)
    {
        _notificationHub = notificationHub;
        _pool = scrollerPool;
        if (_pool == null)
        {
            _pool = new ScrollerPool();
        }
        _pool.Preload(preloadCount, GetKindElementPrefab().gameObject);
        _tapTimer = new TapTimer(0.3f);
    }

    /// <summary>
    /// Each element's selected state is set from equality with the kind. The last matching element
    /// becomes the one marked watched on the next accepted click; with no match, the previous one
    /// stays.
    /// </summary>
    private void SelectKind(TKind kind)
    {
        for (int i = 0, j = _kindElements.Count; i < j; i++)
        {
            _kindElements[i].SetSelectedState(_kindElements[i].ItemVisualKind.Equals(kind));
            if (_kindElements[i].ItemVisualKind.Equals(kind))
            {
                _oldKindElement = _kindElements[i];
            }
        }
    }

    public void UpdateKindVisual(TVisualCategory category, List<TKind> kinds, TKind selectedKind, bool forceUpdate = false)
    {
        // Unless forced, an equal category only updates the selection and keeps the existing
        // elements; a null category always rebuilds.
        if (!forceUpdate)
        {
            if (_categoryHasValue && _category != null && _category.Equals(category))
            {
                SelectKind(selectedKind);
                return;
            }
        }
        Deinit();

        _category = category;
        _categoryHasValue = true;
        _kindElements = new List<KindElement<TKind>>();
        foreach (var kind in kinds)
        {
            CreateKind(kind);
        }
        SelectKind(selectedKind);
        _contentCrid.enabled = true;
        _contentCrid.animateSmoothly = !_contentCrid.animateSmoothly;
        _contentCrid.animateSmoothly = !_contentCrid.animateSmoothly;
        // With exactly one kind, its element is deactivated; KindElement.Init and Deinit set it
        // active again.
        if (_kindElements.Count == 1)
        {
            _kindElements[0].SetVisibility(false);
        }
    }

    private void CreateKind(TKind itemVisualKind)
    {
        var kindElement = _pool.Instantiate(GetKindElementPrefab().gameObject).GetComponent<KindElement<TKind>>();
        kindElement.transform.SetParent(transform);
        kindElement.transform.localPosition = new Vector3(0f, 0f, 0f);
        kindElement.transform.localScale = new Vector3(1f, 1f, 1f);
        kindElement.KindClick += OnKindClicked;
        kindElement.Init(itemVisualKind, _notificationHub);

        _kindElements.Add(kindElement);
    }


    public void UpdateNotificationBang()
    {
        if (_kindElements == null)
        {
            return;
        }
        foreach (var kindElement in _kindElements)
        {
            kindElement.UpdateNotificationBang();
        }
    }

    private void OnKindClicked(KindElement<TKind> kindElement)
    {
        var currentKind = kindElement.ItemVisualKind;
        // Clicks on the last accepted kind are ignored. The kind preselected by UpdateKindVisual
        // is not recorded here, so the first click on it still passes.
        if (_oldKindHasValue && _oldKind.Equals(currentKind))
        {
            return;
        }

        if (!_tapTimer.CanTap())
        {
            return;
        }

        if (_oldKindElement != null)
        {
            _oldKindElement.SetKindAsWatched();
        }

        ImageRenderHelper.Get.ReleaseAll();
        KindClick(kindElement.ItemVisualKind);
        SelectKind(currentKind);
        _oldKind = currentKind;
        _oldKindHasValue = true;
        _tapTimer.Reset();
    }

    public void Deinit()
    {
        if (_kindElements == null)
        {
            return;
        }
        _oldKind = default(TKind);
        _oldKindHasValue = false;
        _categoryHasValue = false;
        foreach (var kindElement in _kindElements)
        {
            kindElement.KindClick -= OnKindClicked;
            kindElement.Deinit();
        }

        // Elements are moved to this object's parent before Recycle, taking them out from under
        // the grid.
        for (var i = 0; i < _kindElements.Count; i++)
        {
            _kindElements[i].transform.SetParent(transform.parent);
            _kindElements[i].gameObject.Recycle();
        }

        _kindElements.Clear();
    }


    /// <summary>
    /// Unlike Deinit, this also disposes the pool, so Init must run again before new elements are
    /// created.
    /// </summary>
    public void Deallocate()
    {
        Deinit();
        _pool.Dispose();
    }
}
