using UnityEngine;

/// <summary>
/// Activation and layer helpers for objects that may be missing.
/// </summary>
public static class GameObjectExtensions
{
    public static void SafeSetActive(this GameObject go, bool active)
    {
        if (go != null && go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }

    public static void SafeSetActive(this Component component, bool active)
    {
        if (component != null)
        {
            component.gameObject.SafeSetActive(active);
        }
    }

    /// <summary>Puts the object and all below it on the layer.</summary>
    public static void SetRecursiveLayer(this GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.transform)
        {
            child.gameObject.SetRecursiveLayer(layer);
        }
    }
}
