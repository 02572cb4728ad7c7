using System;
using UnityEngine;

/// <summary>
/// A button with a title whose click runs the Click action.
/// </summary>
public class FastAndFuriousButton : MonoBehaviour
{
    public Action Click;

    [SerializeField]
    private UILabel _title;

    public string Title
    {
        get { return _title.text; }
        set { _title.text = value; }
    }

    public void ClearAllHandlers()
    {
        Click = null;
    }

    private void OnClick()
    {
        if (Click != null)
        {
            Click();
        }
    }
}
