// Stand-in for NGUI's scroll view and drag-scroll link. There is no clipping region to scroll in,
// so the content never lies out of bounds.
using UnityEngine;

public partial class UIScrollView : MonoBehaviour
{
    public void InvalidateBounds()
    {
    }

    /// <summary>Moves the content back within the bounds; returns whether it had to move.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
