using UnityEngine;

/// <summary>
/// A badge: a widget with a text in its label.
/// </summary>
public class UIBadgeWidget : UIWidget
{
    [SerializeField]
    private UILabel _label;

    public string Text
    {
        get { return _label.text; }
        set { _label.text = value; }
    }

    public Color Color
    {
        get { return _label.color; }
        set { _label.color = value; }
    }
}
