using UnityEngine;

/// <summary>
/// A menu element with an icon, a title and a notification mark; it looks selected or not.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class IconMenuElement : NestedMenuElement
{
    public UILabel Title;
    public UIButton Button;
    public StatefulSprite IconStateful;
    public UISprite IconSprite;
    public UIWidget notify;
    public UIWidget selection;
    public NotificationUpdateEvent.NotificationTypes notificationTypeCheck;

    public bool IsEnabled { get; set; }

    public void SetSelected(bool isSelected)
    {
        selection.alpha = isSelected ? 1f : 0f;
    }
}
