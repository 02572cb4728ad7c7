using UnityEngine;

/// <summary>
/// The game's tooltips, by the name of their object.
/// </summary>
public static class NTVTooltipManager
{
    public static void HideTooltip(string name)
    {
        GameObject tooltip = GameObject.Find(name);
        if (tooltip != null)
        {
            tooltip.SetActive(false);
        }
    }
}
