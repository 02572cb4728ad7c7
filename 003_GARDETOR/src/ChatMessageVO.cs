using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// One chat message as the game server pushes it (alone, or in the history sent after enter).
/// </summary>
public class ChatMessageVO
{
    public int userId;
    public string nick;
    public string text;
    public double time;
    public int channel;
    public int chatDecorationId;

    /// <summary>
    /// What an opened chest gave, when the message tells of one ("reward"); otherwise null.
    /// </summary>
    public FightStatReward ChestReward;

    /// <summary>
    /// A null message gives an empty one.
    /// </summary>
    public ChatMessageVO(TreeNode message)
    {
        userId = message.ExtractInt("userId");
        nick = message.ExtractString("nick");
        text = message.ExtractString("text");
        time = message.ExtractDouble("time");
        channel = message.ExtractInt("channel");
        chatDecorationId = message.ExtractInt("chatDecorationId");
        TreeNode reward = message.ExtractNode("reward");
        ChestReward = reward == null ? null : new FightStatReward("chest", PrideRen.LuasrvMod.LuasrvModel.Create(reward));
    }

    /// <summary>
    /// Sent to the fight's common channel or to the current fight mode's team channel.
    /// </summary>
    public bool IsFightRelated
    {
        get
        {
            IFightMode mode = FightController.Get.modeBehaviour;
            return channel == ChatChannels.Get(ChatChannels.Types.Fight).code || (mode != null && channel == mode.GetTeamChannelForChat());
        }
    }

    /// <summary>
    /// The line a chat list shows: the sender's nick as a link, then the text.
    /// </summary>
    public string FullChatMessage
    {
        get { return string.Format("[url={0}{1}]{1}[/url]: {2}", PlayerContextMenuController.NickUrlPrefix, nick, text); }
    }

    public ChatDecorations Decoration
    {
        get { return ContentMap.Instance.chatDecorations.GetObjectByKey(chatDecorationId); }
    }

    /// <summary>
    /// Newest first.
    /// </summary>
    public static int CompareMessage(ChatMessageVO x, ChatMessageVO y)
    {
        return y.time.CompareTo(x.time);
    }
}
