using UnityEngine;

/// <summary>
/// Lays out its children which have <code>UIWidget</code> behavior in a column, downwards.
/// </summary>
public class NTVVerticalLayout : MonoBehaviour
{
    public int spacing;
    public UIWidget wrapper;

    public int Height
    {
        get { return wrapper.height; }
    }

    /// <summary>
    /// Only active children with non-zero alpha take space; the wrapper's height becomes theirs with
    /// the spacing after each.
    /// </summary>
    public void Align()
    {
        var y = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            var widget = transform.GetChild(i).GetComponent<UIWidget>();
            if (widget != null && widget.gameObject.activeSelf && widget.alpha != 0f)
            {
                widget.transform.localPosition = Vector2.down * y;
                y = y + widget.height + spacing;
            }
        }
        wrapper.height = y;
    }
}
