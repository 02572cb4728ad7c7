using UnityEngine;

/// <summary>
/// Tells, as the tooltip of its object, that what it is on comes later.
/// </summary>
public class ComingSoonTooltip : MonoBehaviour
{
    private void OnTooltip(bool show)
    {
        UITooltip.Show(show ? Lang.Text("ui.coming_soon") : null);
    }
}
