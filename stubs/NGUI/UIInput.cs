// Stand-in for NGUI's UIInput: an edited text shown in its label (the default text while empty and
// not selected), cut to the character limit; onChange runs when it changes, onSubmit on Submit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;

    /// <summary>The longest text taken; 0 for no limit.</summary>
    public int characterLimit;

    public bool DoNotSelectAllOnEvent;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField]
    private string mValue = string.Empty;

    [SerializeField]
    private string mDefaultText = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? string.Empty;
            if (characterLimit > 0 && text.Length > characterLimit)
            {
                text = text.Substring(0, characterLimit);
            }
            if (mValue == text)
            {
                return;
            }
            mValue = text;
            UpdateLabel();
            Run(onChange);
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? string.Empty;
            UpdateLabel();
        }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value)
            {
                // The input selected before keeps its label as it was; in NGUI, selecting another
                // input deselects it, so it shows its default text again when empty.
                selection = this;
            }
            else if (selection == this)
            {
                selection = null;
            }
            UpdateLabel();
        }
    }

    public void Submit()
    {
        if (isActiveAndEnabled)
        {
            Run(onSubmit);
        }
    }

    private void Run(List<EventDelegate> list)
    {
        var previous = current;
        current = this;
        EventDelegate.Execute(list);
        current = previous;
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = mValue.Length == 0 && !isSelected ? mDefaultText : mValue;
        }
    }
}
