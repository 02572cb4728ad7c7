using System;
using UnityEngine;

/// <summary>
/// A scroll view over a list of rows: scrolling moves the rows by a number of rows (towards the
/// end for a positive delta), while its panel may be dragged.
/// </summary>
public class MSScrollView : MonoBehaviour
{
    public UIScrollView draggablePanel;

    public Action<float> onScroll;

    public void Scroll(float delta)
    {
        if (draggablePanel.dragEnabled && onScroll != null)
        {
            onScroll(delta);
        }
    }
}
