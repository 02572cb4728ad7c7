using PrideRen.EventModel;

/// <summary>
/// What a notification badge counts changed (new mail, mail viewed).
/// </summary>
public class NotificationUpdateEvent : CompositeEvent<NotificationUpdateEvent.Args>
{
    public enum NotificationTypes
    {
        None,
        MailNews,
        MailNotice
    }

    public class Args
    {
        public Args(NotificationTypes type)
        {
            Type = type;
        }

        public NotificationTypes Type { get; private set; }
    }
}
