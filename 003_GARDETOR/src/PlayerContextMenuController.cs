/// <summary>
/// Player links in chat text: [url=nick:NAME].
/// </summary>
public static class PlayerContextMenuController
{
    public const string NickUrlPrefix = "nick:";

    /// <summary>
    /// The nick a link names, or null for another link or none.
    /// </summary>
    public static string ExtractNick(string url)
    {
        return url != null && url.StartsWith(NickUrlPrefix) ? url.Substring(NickUrlPrefix.Length) : null;
    }
}
