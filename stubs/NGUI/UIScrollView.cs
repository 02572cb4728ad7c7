// Stand-in for NGUI's scroll view and drag-scroll link. There is no clipping region to scroll in,
// so the content never lies out of bounds; a press then a drag of the view starts a drag.
using UnityEngine;

public partial class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onDragStarted;

    private bool _pressed;
    private bool _dragging;

    public void Press(bool pressed)
    {
        _pressed = pressed;
        _dragging = false;
    }

    public void Drag()
    {
        if (_pressed && !_dragging)
        {
            _dragging = true;
            onDragStarted?.Invoke();
        }
    }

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
