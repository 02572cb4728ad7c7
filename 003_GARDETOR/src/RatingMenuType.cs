/// <summary>
/// Rating menu views: ranking at 0 and clan rating at 1.
/// </summary>
public enum RatingMenuType
{
    Ranking,
    ClanRating
}
