// Stand-in for NGUI's UICamera and UIRoot. There is no pointer device: the last pointer event stays
// as the host sets it, and there is no screen to fit, so one pixel is one UI unit.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static GameObject hoveredObject;
    public static RaycastHit lastHit;
    public static Vector3 lastWorldPosition;
}

public class UIRoot : MonoBehaviour
{
    public float pixelSizeAdjustment
    {
        get { return 1f; }
    }

    public static float GetPixelSizeAdjustment(GameObject go)
    {
        var root = go.GetComponentInParent<UIRoot>();
        return root != null ? root.pixelSizeAdjustment : 1f;
    }
}
