// Stand-in for NGUI's widget visibility: nothing clips, so an active widget is visible unless it
// is fully transparent.
public partial class UIWidget
{
    public bool isVisible
    {
        get { return isActiveAndEnabled && alpha > 0.001f; }
    }
}
