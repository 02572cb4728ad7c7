using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of a prefab under a parent, reused: Get hands out a kept copy (or makes one) and
/// activates it; RetainAll deactivates the handed-out copies and keeps them for the next Get.
/// </summary>
public class PlainGameObjectCache<T> where T : Component
{
    private readonly GameObject _parent;
    private readonly GameObject _prefab;
    private readonly Action<T> _onCreate;
    private readonly List<T> _released = new List<T>();
    private readonly Stack<T> _retained = new Stack<T>();

    /// <summary>Makes prewarm copies at once; onCreate runs on each copy made.</summary>
    public PlainGameObjectCache(GameObject parent, GameObject prefab, int prewarm = 0, Action<T> onCreate = null)
    {
        _parent = parent;
        _prefab = prefab;
        _onCreate = onCreate;
        for (int i = 0; i < prewarm; i++)
        {
            var item = Create();
            SetActive(item, false);
            _retained.Push(item);
        }
    }

    /// <summary>The grid lays the copies out by their Order.</summary>
    public void SetupSorting(UIGrid grid)
    {
        grid.onCustomSort = (x, y) => OrderOf(x).CompareTo(OrderOf(y));
        grid.sorting = UIGrid.Sorting.Custom;
    }

    /// <summary>A copy, made ready by onGet before it is activated.</summary>
    public T Get(Action<T> onGet = null)
    {
        var item = _retained.Count > 0 ? _retained.Pop() : Create();
        onGet?.Invoke(item);
        SetActive(item, true);
        _released.Add(item);
        return item;
    }

    /// <summary>The copies handed out.</summary>
    public List<T> GetReleasedItems()
    {
        return _released;
    }

    public void RetainAll()
    {
        foreach (var item in _released)
        {
            SetActive(item, false);
            _retained.Push(item);
        }
        _released.Clear();
    }

    private T Create()
    {
        var item = UnityEngine.Object.Instantiate(_prefab, _parent.transform).GetComponent<T>();
        _onCreate?.Invoke(item);
        return item;
    }

    private static void SetActive(T item, bool active)
    {
        if (item is IPlainCacheElement element)
        {
            element.IsActive = active;
        }
        else
        {
            item.gameObject.SetActive(active);
        }
    }

    private static int OrderOf(Transform t)
    {
        return t.GetComponent<IPlainCacheElement>() is IPlainCacheElement element ? element.Order : t.GetSiblingIndex();
    }
}
