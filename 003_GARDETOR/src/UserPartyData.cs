using System.Collections.Generic;

public class UserPartyData
{
    public string id;
    public int leaderId;
    public int memberId;
    public int typeTplId;
    public double queueTime;
    public Dictionary<int, GARDETOR.GOB.Codegen.PartyMember> partyMembersMap;

    /// <summary>
    /// The members, the leader among them; 0 before they are read.
    /// </summary>
    public int GetPartyMembersCount()
    {
        return partyMembersMap == null ? 0 : partyMembersMap.Count;
    }
}
