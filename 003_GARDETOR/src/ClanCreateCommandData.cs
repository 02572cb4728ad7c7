/// <summary>
/// What a new clan is made with.
/// </summary>
public class ClanCreateCommandData
{
    /// <summary>
    /// Its one member is sent to the server by name, so the request carries "None" as the join
    /// mode.
    /// </summary>
    public enum JoinModes
    {
        None
    }

    /// <summary>
    /// The arguments are stored unchanged and nothing is checked here; ClanCreateCmd later copies
    /// each property into the request field of the same meaning.
    /// </summary>
    public ClanCreateCommandData(string title, int emblem, JoinModes joinMode, string tag, int minRequestorLevel, int minRequestorRating)
    {
        Title = title;
        Emblem = emblem;
        JoinMode = joinMode;
        Tag = tag;
        MinRequestorLevel = minRequestorLevel;
        MinRequestorRating = minRequestorRating;
    }

    public string Title { get; private set; }
    public int Emblem { get; private set; }
    public JoinModes JoinMode { get; private set; }
    public string Tag { get; private set; }
    public int MinRequestorLevel { get; private set; }
    public int MinRequestorRating { get; private set; }
}
