/*
 * Places active, visible UIWidget children left to right with the given spacing, then sets the
 * wrapper width to the total run, with minWrapperWidth as the floor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out children which have <code>UIWidget</code> behavior
/// </summary>
public class NTVHorizontalLayout : MonoBehaviour
{
    public int spacing;
    public UIWidget wrapper;
    public float minWrapperWidth;

    public int Width
    {
        get { return wrapper.width; }
    }

    public void Align()
    {
        var children = new List<UIWidget>();
        for (int i = 0; i < transform.childCount; i++)
        {
            var item = transform.GetChild(i);
            var widget = item.GetComponent<UIWidget>();
            // Inactive and fully transparent widgets take no space.
            if (widget != null && widget.gameObject.activeSelf && widget.alpha != 0f)
            {
                children.Add(widget);
            }
        }

        Align(children);
    }

    public void Align(List<UIWidget> source)
    {
        var x = 0;
        var count = source.Count;
        for (int i = 0; i < count; i++)
        {
            var item = source[i];
            item.transform.localPosition = Vector2.right * x;
            x = x + item.width + spacing;
        }
        // Widths 100 and 50 with spacing 10 give positions 0 and 110 and an end x of 170, trailing
        // spacing included. With a minimum of 120, the width is 170.
        wrapper.width = Mathf.RoundToInt(Mathf.Max(minWrapperWidth, x));
    }
}
