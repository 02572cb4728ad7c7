/// <summary>
/// Chat settings come from the content's one-record chatSettings table, held by ContentMap.
/// </summary>
public class ChatSettings
{
    public int universalKeepMessages;
    public int maxLength;
    public int moderator;
    public string systemNick;
    public string slowmodeMessage;
    public int slowmodeTime;
    public int slowmodeLimit;
}
