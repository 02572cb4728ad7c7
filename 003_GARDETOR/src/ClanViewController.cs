/*
 * Keeps the user's clan record and the four clan actions the user can take. Load replaces the
 * record, and the membership and leader checks read it, so every check answers for the last Load.
 * Each action pairs a check that returns Ok or a localized error text with the server command that
 * carries the action out. Do only sends the command, so callers run CanUse first.
 */
using Core.OptionalNamespace;
using GARDETOR.GOB;
using GARDETOR.GOB.Codegen;
using PrideRen.Data.Commands;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The user's clan as the user sees it ("userClan" of the user's data), and what the user may do
/// in it.
/// </summary>
public class ClanViewController
{
    public readonly IClanAction<ClanInviteData> invite;
    public readonly IClanAction<ClanMember> removeMember;
    public readonly IClanAction<int> assignLeader;
    public readonly IClanAction<ClanCreateCommandData> createClan;

    public ClanViewController()
    {
        invite = new ClanAction<ClanInviteData>(CanInvite, (data, ok, fail) => new ClanInviteLuasrvCommand(data.PubData.userId).PrepareAndSend(ok, fail));
        removeMember = new ClanAction<ClanMember>(CanRemove, (member, ok, fail) => new ClanRemoveMemberLuasrvCommand(member.id).PrepareAndSend(ok, fail));
        // These two commands call back without an answer, so ok is called with null; ClanAction
        // reports true whatever the answer node is.
        assignLeader = new ClanAction<int>(CanAssignLeader, (memberId, ok, fail) => new ClanAssignLeaderCmd { memberId = memberId }.PrepareAndSend(() => ok(null), fail));
        createClan = new ClanAction<ClanCreateCommandData>(CanCreate, (data, ok, fail) => new ClanCreateCmd(data).PrepareAndSend(() => ok(null), fail));
    }

    /// <summary>
    /// The clan the user is in, null outside one.
    /// </summary>
    public UserClanData clanData { get; private set; }

    public bool isClanMember
    {
        get { return clanData != null; }
    }

    public bool isClanLeader
    {
        get { return clanData != null && clanData.IsLocalPlayerLeader(); }
    }

    /// <summary>
    /// Takes the user's clan from the user's data; an empty record means none.
    /// </summary>
    public void Load(TreeNode clan)
    {
        // A null or empty record clears clanData, which makes isClanMember and isClanLeader false.
        // Any other record is deserialized into a new UserClanData that replaces the old one.
        clanData = clan == null || clan.IsEmptyOrDefault() ? null : ValueObjectSerializer.Deserialize<UserClanData>(clan);
    }

    public ClanMember GetMemberByUserId(int userId)
    {
        if (clanData == null || clanData.clanMembersMap == null)
        {
            return null;
        }
        foreach (ClanMember member in clanData.clanMembersMap.Values)
        {
            if (member.chatData != null && member.chatData.userId == userId)
            {
                return member;
            }
        }
        return null;
    }

    private Result<string> CanInvite(ClanInviteData data)
    {
        // Leadership is tested first, so a non-leader gets not_leader even for a player who is
        // already in a clan.
        if (!isClanLeader)
        {
            return Lang.Text("error.clan.not_leader");
        }
        if (data.PubData.clanInfo != null)
        {
            return Lang.Text("error.clan.in_clan");
        }
        // This test runs only for a leader, so clanData is set here. With 20 of 20 members it
        // answers error.clan.full.
        return clanData.membersCnt < clanData.maxMembers ? Result.Ok() : Lang.Text("error.clan.full");
    }

    private Result<string> CanRemove(ClanMember member)
    {
        if (!isClanLeader)
        {
            return Lang.Text("error.clan.not_leader");
        }
        // Only a non-null member whose id is in clanMembersMap and differs from clanData.memberId
        // passes. Every other case, null included, gives not_member.
        return member != null && member.id != clanData.memberId && clanData.clanMembersMap.ContainsKey(member.id) ? Result.Ok() : Lang.Text("error.clan.not_member");
    }

    private Result<string> CanAssignLeader(int memberId)
    {
        ClanMember member = null;
        if (clanData != null)
        {
            clanData.clanMembersMap.TryGetValue(memberId, out member);
        }
        // The same rules as removal apply: the user must lead, and the id must name another member
        // in the map. An unknown id leaves member null, which gives not_member.
        return CanRemove(member);
    }

    private Result<string> CanCreate(ClanCreateCommandData data)
    {
        if (isClanMember)
        {
            return Lang.Text("error.clan.in_clan");
        }
        return ElmenexHelpers.IsConditionValid(ContentMap.Instance.clanSettings.Value.createCondition) ? Result.Ok() : Lang.Text("error.clan.create_condition");
    }

    private class ClanAssignLeaderCmd : BaseCommand
    {
        public string cmd = "clanAssignLeader";
        public int memberId;
    }

    private class ClanCreateCmd : BaseCommand
    {
        public string cmd = "clanCreate";
        public string title;
        public string tag;
        public int emblem;
        public string joinMode;
        public int minRequestorLevel;
        public int minRequestorRating;

        public ClanCreateCmd(ClanCreateCommandData data)
        {
            title = data.Title;
            tag = data.Tag;
            emblem = data.Emblem;
            // The join mode is sent as the enum member's name, so JoinModes.None goes out as
            // "None".
            joinMode = data.JoinMode.ToString();
            minRequestorLevel = data.MinRequestorLevel;
            minRequestorRating = data.MinRequestorRating;
        }
    }
}
