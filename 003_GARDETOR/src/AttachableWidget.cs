using UnityEngine;

/// <summary>
/// A widget attached to a host object: Attach makes it from its prefab under the host (once per
/// host) and shows it.
/// </summary>
public abstract class AttachableWidget : MonoBehaviour
{
    private const string PrefabFolder = "UI/Widgets/";

    public UIWidget Wrapper;

    public static T Attach<T>(GameObject host) where T : AttachableWidget
    {
        var widget = host.GetComponentInChildren<T>(true);
        if (widget == null)
        {
            var prefab = Resources.Load<GameObject>(PrefabFolder + typeof(T).Name);
            widget = Instantiate(prefab, host.transform).GetComponent<T>();
            widget.OnShow();
        }
        return widget;
    }

    protected virtual void OnShow()
    {
    }
}
