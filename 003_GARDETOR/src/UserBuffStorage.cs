using GARDETOR.GOB;

/// <summary>
/// The user's buffs by their id, also found by buff template.
/// </summary>
public class UserBuffStorage : ObjectStorage<int, UserBuffData>
{
    public readonly UniqueIndex<int, UserBuffData> tplIdIndex;

    public UserBuffStorage() : base((key, buff) => buff.id)
    {
        tplIdIndex = AddIndex(new UniqueIndex<int, UserBuffData>(buff => buff.tplId));
    }
}
