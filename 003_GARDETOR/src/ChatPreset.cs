/// <summary>
/// The channel a chat screen shows and sends to.
/// </summary>
public class ChatPreset
{
    public static readonly ChatPreset Standard = new ChatPreset(ChatChannels.Types.Global);
    public static readonly ChatPreset Clan = new ChatPreset(ChatChannels.Types.Clan);

    private readonly ChatChannels.Types _channel;

    public ChatPreset(ChatChannels.Types channel)
    {
        _channel = channel;
    }

    public int MainChannel
    {
        get { return ChatChannels.Get(_channel).code; }
    }

    public bool CheckShow(ChatMessageVO message)
    {
        return message.channel == MainChannel;
    }

    /// <summary>
    /// A muted user sends nothing.
    /// </summary>
    public bool CheckSend()
    {
        return !UserStorage.Get.CurrentUser.muted.IsBanned();
    }
}
