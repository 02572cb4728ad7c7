/// <summary>
/// A video to play: its title, channel, id, URL and size.
/// </summary>
public class PlayItem
{
    public string Title;
    public string Channel;
    public string VideoId;
    public string Url;
    public int Width;
    public int Heigth;
}
