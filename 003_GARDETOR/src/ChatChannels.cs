public class ChatChannels
{
    public int id;
    public int code;
}
