using System.Collections.Generic;
using System.Globalization;
using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The player's mail: messages in the shape of chat messages whose decoration has a mail title (news
/// when the decoration says so, else notices), from the user's data ("mail") and as the game server
/// pushes them. A mail whose decoration has a mail action can be accepted or declined.
/// </summary>
public class MailController
{
    /// <summary>
    /// The decoration's mail action of a party invite: accepting joins the sender's party.
    /// </summary>
    public const int PartyInviteAction = 1;

    private const string NewsViewedKey = "newsViewed";

    private static readonly MailController _instance = new MailController();

    private readonly List<MailMessageVO> _messages = new List<MailMessageVO>();
    private SubscriptionToken _userData;
    private SubscriptionToken _chatMessages;

    public static MailController Get
    {
        get { return _instance; }
    }

    public void Init()
    {
        _userData?.Dispose();
        _chatMessages?.Dispose();
        _userData = GlobalEvents.GetEvent<UserDataTreeLoadedEvent>().Subscribe(OnUserData, true);
        _chatMessages = GlobalEvents.GetEvent<ChatMessageEvent>().Subscribe(OnChatMessage, true);
    }

    public List<MailMessageVO> GetMessages(MailMessageVO.Types type)
    {
        return _messages.FindAll(mail => mail.Type == type);
    }

    /// <summary>
    /// Published after the news were last viewed.
    /// </summary>
    public bool IsMailUnread(MailMessageVO mail)
    {
        return mail.PublishTime > NewsViewedTime;
    }

    public int GetUnreadCount(MailMessageVO.Types type)
    {
        return _messages.FindAll(mail => mail.Type == type && IsMailUnread(mail)).Count;
    }

    /// <summary>
    /// Keeps the time of the newest news in the user's custom data, so that none is unread.
    /// </summary>
    public void MarkNewsAsViewed()
    {
        double newest = NewsViewedTime;
        GetMessages(MailMessageVO.Types.News).ForEach(mail => newest = System.Math.Max(newest, mail.PublishTime));
        if (newest > NewsViewedTime)
        {
            CustomDataController.Get.SetValue(NewsViewedKey, newest.ToString(CultureInfo.InvariantCulture));
        }
    }

    private static double NewsViewedTime
    {
        get
        {
            double time;
            return double.TryParse(CustomDataController.Get.GetValue(NewsViewedKey), NumberStyles.Float, CultureInfo.InvariantCulture, out time) ? time : 0;
        }
    }

    private void OnUserData(TreeNode userTree)
    {
        _messages.Clear();
        foreach (TreeNode item in userTree.ExtractNodeSafe("mail").ListValue ?? new List<TreeNode>())
        {
            Take(new ChatMessageVO(item));
        }
    }

    private void OnChatMessage(ChatMessageEventArgs args)
    {
        MailMessageVO mail = Take(args.ChatMessage);
        if (mail != null)
        {
            var type = mail.Type == MailMessageVO.Types.News ? NotificationUpdateEvent.NotificationTypes.MailNews : NotificationUpdateEvent.NotificationTypes.MailNotice;
            GlobalEvents.GetEvent<NotificationUpdateEvent>().Publish(new NotificationUpdateEvent.Args(type));
        }
    }

    private MailMessageVO Take(ChatMessageVO message)
    {
        ChatDecorations decoration = message.Decoration;
        if (decoration == null || string.IsNullOrEmpty(decoration.mailTitle))
        {
            return null;
        }
        var mail = new MailMessageVO
        {
            Type = decoration.isMailNews ? MailMessageVO.Types.News : MailMessageVO.Types.Notice,
            Title = decoration.mailTitle,
            Text = message.text,
            PublishTime = message.time,
            PictureAsset = decoration.pictureAsset,
        };
        if (decoration.mailAction == PartyInviteAction)
        {
            mail.OnAcceptAction = answered =>
            {
                _messages.Remove(answered);
                new PartyInviteAcceptLuasrvCommand(message.userId).PrepareAndSend();
            };
            mail.OnDeclineAction = answered => _messages.Remove(answered);
        }
        _messages.Add(mail);
        return mail;
    }
}
