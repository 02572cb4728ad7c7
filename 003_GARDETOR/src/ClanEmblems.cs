/// <summary>
/// Emblem records in ContentMap.clanEmblems; ClanChatDataVO resolves a clan's emblem ids through
/// them.
/// </summary>
public class ClanEmblems
{
    public int id;
    public int order;
    public string colorCode;
    public int groupId;
    public string imgAssetName;
}
