using Core.OptionalNamespace;
using GARDETOR.GOB.Codegen;

/// <summary>
/// The user's party.
/// </summary>
public class PartyLocator
{
    /// <summary>
    /// The party the user is in, null outside one.
    /// </summary>
    public UserPartyData Party;

    /// <summary>
    /// Whether the player may be invited: anyone but the user who is not in the party already.
    /// </summary>
    public Result<string, bool> CanInviteToParty(ChatDataVO player)
    {
        if (player.IsSelf)
        {
            return false;
        }
        if (Party != null && Party.partyMembersMap != null)
        {
            foreach (PartyMember member in Party.partyMembersMap.Values)
            {
                if (member.chatData != null && member.chatData.userId == player.userId)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
