// Stand-in for the drag switch of NGUI's scroll view (the older draggable panel).
public partial class UIScrollView
{
    /// <summary>Whether the content may be dragged (and scrolled).</summary>
    public bool dragEnabled = true;
}
