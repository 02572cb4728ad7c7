// Stand-in for NGUI's widget visibility: nothing clips, so an active widget is visible unless it,
// or a widget it is under (whose alpha its children take), is fully transparent.
public partial class UIWidget
{
    public bool isVisible
    {
        get { return isActiveAndEnabled && finalAlpha > 0.001f; }
    }

    private float finalAlpha
    {
        get
        {
            var parent = transform.parent != null ? transform.parent.GetComponentInParent<UIWidget>() : null;
            return parent != null ? parent.finalAlpha * alpha : alpha;
        }
    }
}
