using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of tabs, one active: a click activates its tab (onTabActive, then onContentActive with the
/// tab's index).
/// </summary>
public class UITabsContentController : MonoBehaviour
{
    public List<UITab> tabs = new List<UITab>();

    public Action<int> onTabActive;
    public Action<int> onContentActive;

    private void Awake()
    {
        for (int i = 0; i < tabs.Count; i++)
        {
            int index = i;
            tabs[i].Clicked = () => Activate(index);
        }
    }

    public void DisactiveAll()
    {
        foreach (UITab tab in tabs)
        {
            tab.SetSelected(false);
        }
    }

    /// <param name="byUser">false for a tab restored by the game: only its content is shown.</param>
    public void Activate(int index, bool byUser = true)
    {
        DisactiveAll();
        tabs[index].SetSelected(true);
        if (byUser && onTabActive != null)
        {
            onTabActive(index);
        }
        if (onContentActive != null)
        {
            onContentActive(index);
        }
    }
}
