/*
 * A messages-window tab showing a title, a selection mark and an unread-mail badge. Init sets the
 * title and kind, subscribes to NotificationUpdateEvent and draws the badge at once; later updates
 * of the same kind redraw it, and OnDestroy unsubscribes.
 */
using PrideRen.EventModel;

/// <summary>
/// A tab of the messages window: its title, a badge with the count of unread mail of its kind, and
/// a selection mark.
/// </summary>
public class MSGWindowMenuItem : NestedMenuElement
{
    public UILabel title;
    public UIBadgeWidget badge;
    public UIWidget selection;

    private NotificationUpdateEvent.NotificationTypes _notificationType;

    public void Init(string text, NotificationUpdateEvent.NotificationTypes notificationType)
    {
        title.text = text;
        _notificationType = notificationType;
        GlobalEvents.GetEvent<NotificationUpdateEvent>().Subscribe(OnNotificationUpdate);
        RefreshBadge();
    }

    public void ChangeState(bool isSelected)
    {
        // Selection shows only through alpha: 1 when selected, 0 otherwise.
        selection.alpha = isSelected ? 1f : 0f;
    }

    private void OnNotificationUpdate(NotificationUpdateEvent.Args args)
    {
        if (args.Type == _notificationType)
        {
            RefreshBadge();
        }
    }

    private void RefreshBadge()
    {
        // Only MailNews counts news; every other notification kind counts notices.
        var type = _notificationType == NotificationUpdateEvent.NotificationTypes.MailNews ? MailMessageVO.Types.News : MailMessageVO.Types.Notice;
        int count = MailController.Get.GetUnreadCount(type);
        badge.Text = count.ToString();
        // The text is set even at zero, but the badge is hidden then.
        badge.gameObject.SetActive(count > 0);
    }

    private void OnDestroy()
    {
        GlobalEvents.GetEvent<NotificationUpdateEvent>().Unsubscribe(OnNotificationUpdate);
    }
}
