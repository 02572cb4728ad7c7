using evbenia.UI;

/// <summary>
/// How the messages window opens: startWithChat asks for the clan chat tab.
/// </summary>
public class NTVMessagesWindowParams : BaseWindowShowParams
{
    public NTVMessagesWindowParams(bool startWithChat)
    {
        StartWithChat = startWithChat;
    }

    public bool StartWithChat { get; private set; }
}
