using System;
using UnityEngine;

/// <summary>
/// Passes the NGUI click, tooltip and select messages of its object on to actions.
/// </summary>
public class NGUIProxy : MonoBehaviour
{
    public Action OnClickAction;
    public Action<bool> OnTooltipAction;
    public Action<bool> OnSelectAction;

    public void OnClick()
    {
        OnClickAction?.Invoke();
    }

    private void OnTooltip(bool show)
    {
        OnTooltipAction?.Invoke(show);
    }

    private void OnSelect(bool selected)
    {
        OnSelectAction?.Invoke(selected);
    }
}
