public class ChatChannels
{
    public int id;
    public int code;

    /// <summary>
    /// The content's channel records by id.
    /// </summary>
    public enum Types
    {
        Global = 1,
        Clan = 2,
        Fight = 3,
    }

    public static ChatChannels Get(Types type)
    {
        return ContentMap.Instance.chatChannels.GetObjectByKey((int)type);
    }
}
