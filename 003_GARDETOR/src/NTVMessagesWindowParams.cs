using evbenia.UI;

public class NTVMessagesWindowParams : BaseWindowShowParams
{
    public NTVMessagesWindowParams(bool startWithChat)
    {
        StartWithChat = startWithChat;
    }

    public bool StartWithChat { get; private set; }
}
