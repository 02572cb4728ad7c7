using System.Collections.Generic;
using Core.OptionalNamespace;
using GARDETOR.GOB.Codegen;
using PrideRen.EventModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The user's party ("userParty" of the user's data): its members, what the user may do in it, and
/// the party events as it changes.
/// </summary>
public class PartyLocator
{
    /// <summary>
    /// The party the user is in, null outside one.
    /// </summary>
    public UserPartyData PartyData { get; private set; }

    public bool HaveParty
    {
        get { return PartyData != null; }
    }

    /// <summary>
    /// Takes the user's party from the user's data (an empty record means none) and tells what
    /// changed: the party made or gone, or each member added, removed or updated.
    /// </summary>
    public void Load(TreeNode party)
    {
        UserPartyData old = PartyData;
        PartyData = party == null || party.IsEmptyOrDefault() ? null : ValueObjectSerializer.Deserialize<UserPartyData>(party);
        if (old == null)
        {
            if (PartyData != null)
            {
                GlobalEvents.GetEvent<PartyCreatedEvent>().Publish(PartyData);
            }
            return;
        }
        if (PartyData == null)
        {
            GlobalEvents.GetEvent<PartyRemovedEvent>().Publish();
            return;
        }
        foreach (var member in PartyData.partyMembersMap)
        {
            PartyMember was;
            if (!old.partyMembersMap.TryGetValue(member.Key, out was))
            {
                GlobalEvents.GetEvent<PartyMemberAddedEvent>().Publish(member.Value);
            }
            else if (was.online != member.Value.online)
            {
                GlobalEvents.GetEvent<PartyMemberUpdatedEvent>().Publish(member.Value);
            }
        }
        foreach (var member in old.partyMembersMap)
        {
            if (!PartyData.partyMembersMap.ContainsKey(member.Key))
            {
                GlobalEvents.GetEvent<PartyMemberRemovedEvent>().Publish(member.Value);
            }
        }
    }

    public List<PartyMember> GetPartyMembersData()
    {
        return PartyData != null ? new List<PartyMember>(PartyData.partyMembersMap.Values) : new List<PartyMember>();
    }

    public int MembersInParty()
    {
        return PartyData != null ? PartyData.GetPartyMembersCount() : 0;
    }

    /// <summary>
    /// Whether the player may be invited: anyone but the user who is not in the party already; else
    /// why not.
    /// </summary>
    public Result<string, bool> CanInviteToParty(ChatDataVO player)
    {
        if (player.IsSelf)
        {
            return Lang.Text("error.party.self");
        }
        return Find(player) == null ? (Result<string, bool>)true : Lang.Text("error.party.in_party");
    }

    /// <summary>
    /// The user may leave, and the leader may remove anyone in the party.
    /// </summary>
    public bool CanRemoveFromParty(ChatDataVO player)
    {
        return Find(player) != null && (player.IsSelf || PartyData.IsLocalPlayerLeader());
    }

    public void RemovePlayer(ChatDataVO player)
    {
        new PartyRemoveMemberLuasrvCommand(Find(player).id).PrepareAndSend();
    }

    private PartyMember Find(ChatDataVO player)
    {
        return GetPartyMembersData().Find(member => member.chatData != null && member.chatData.userId == player.userId);
    }
}
