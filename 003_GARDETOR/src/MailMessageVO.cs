using System;

/// <summary>
/// A message in the player's mail: news or a notice, which may ask to be accepted or declined.
/// </summary>
public class MailMessageVO
{
    public enum Types
    {
        News,
        Notice
    }

    public Types Type { get; set; }
    public string Title { get; set; }
    public string Text { get; set; }
    public double PublishTime { get; set; }
    public string PictureAsset { get; set; }
    public Action<MailMessageVO> OnAcceptAction { get; set; }
    public Action<MailMessageVO> OnDeclineAction { get; set; }

    /// <summary>
    /// Newest first.
    /// </summary>
    public static int CompareMail(MailMessageVO a, MailMessageVO b)
    {
        return b.PublishTime.CompareTo(a.PublishTime);
    }
}
