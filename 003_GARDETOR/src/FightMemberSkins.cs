/// <summary>
/// Plain content record of public fields for a fight member skin, with no methods; fightMemberId
/// and avatarId hold numeric ids.
/// </summary>
public class FightMemberSkins
{
    public int id;
    public string title;
    public int fightMemberId;
    public string prefab;
    public string headName;
    public string bodyName;
    public string headAssetName;
    public string bodyAssetName;
    public string assetName;
    public string firstPersonHandsAssetName;
    public string skinColor;
    public int avatarId;
    public bool onCreate;
    public int order;
}
