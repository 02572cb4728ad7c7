using UnityEngine;

/// <summary>
/// A widget kept in a PlainGameObjectCache: active while handed out, sorted by Order.
/// </summary>
public class PlainCacheWidget : MonoBehaviour, IPlainCacheElement
{
    public int Order { get; set; }

    public bool IsActive
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }
}
