using System;
using UnityEngine;

/// <summary>
/// A tab: its selection mark and a badge with a count, hidden at 0.
/// </summary>
public class UITab : MonoBehaviour
{
    [SerializeField]
    private UIWidget _selected;
    [SerializeField]
    private UILabel _count;

    public Action Clicked;

    public void SetSelected(bool selected)
    {
        _selected.alpha = selected ? 1f : 0f;
    }

    public void SetCount(int count)
    {
        _count.text = count.ToString();
        _count.gameObject.SetActive(count > 0);
    }

    private void OnClick()
    {
        if (Clicked != null)
        {
            Clicked();
        }
    }
}
