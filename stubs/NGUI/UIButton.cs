// Stand-in for NGUI's buttons and toggles: a click (the OnClick message) runs the onClick list while
// the button is enabled; a toggle flips its value and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public Color defaultColor = Color.white;

    [SerializeField]
    private bool mIsEnabled = true;

    public bool isEnabled
    {
        // Unlike NGUI, which also needs the button's collider enabled, this stub checks only the
        // component and its own flag.
        get { return enabled && mIsEnabled; }
        set { mIsEnabled = value; }
    }

    protected virtual void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            var previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}
