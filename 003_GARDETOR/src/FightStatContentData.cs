/// <summary>
/// Packages one player's fight-stat entry for a scroll list. The constructor files the player
/// record, scroll view, row index and display info into the inherited _parameters under four static
/// keys, and GetUniqueId reports the player's playerId as the entry's identity.
/// </summary>
public sealed class FightStatContentData : MetaContentDataBase
{
    public static readonly int MemberKey = GenerateUniqueId();
    public static readonly int ScrollViewKey = GenerateUniqueId();
    public static readonly int IndexKey = GenerateUniqueId();
    public static readonly int DisplayInfoKey = GenerateUniqueId();
    
    private readonly int _uid;

    public FightStatContentData(
        NetworkPlayerStatData member,
        UIScrollView scrollView,
        int index,
        IFightStatDisplayInfo displayInfo)
    {
        _uid = member.playerId;

        _parameters.Add(MemberKey, member);
        _parameters.Add(ScrollViewKey, scrollView);
        _parameters.Add(IndexKey, index);
        _parameters.Add(DisplayInfoKey, displayInfo);
    }

    public override int GetUniqueId()
    {
        return _uid;
    }
}
