/*
 * Request objects for the game server. Each class passes its command name to the StreamCommand
 * base and carries its arguments in public fields. Those fields are set either by its constructor
 * or, after a parameterless constructor, by the caller. Nullable fields may be left null, and
 * TreeNode fields hold values that are already tree nodes. Two classes also read an answer:
 * GetRatingListCommand maps the whole answer with the generated ValueObjectSerializer, while
 * GetUserPubDataLuasrvCommand reads the answer's user node field by field. MetaItem builds
 * StoreBuyItem and SkinItem commands and MailController a PartyInviteAccept command, each sent
 * with PrepareAndSend.
 */
using System.Collections.Generic;
using PrideRen.NetModule.StreamSocket;
using PrideRen.StreamSerialization.TreeNodeContainer;

// Lobby requests to the game server.

/// <summary>
/// Searches clans; every filter is optional.
/// </summary>
public class ClanGetListLuasrvCommand : StreamCommand
{
    public string title;
    public string tag;
    public string selectedCountry;
    /// <summary>
    /// Passed through as a ready TreeNode, unlike joinMode, which the constructor builds from a
    /// string.
    /// </summary>
    public TreeNode sort;
    public TreeNode joinMode;
    /// <summary>
    /// Each nullable filter stays null when the caller gives none, so an unset filter is told apart
    /// from a zero value.
    /// </summary>
    public int? rating;
    public int? membersCnt;
    public int? availablePlaces;
    public int? minRequestorLevel;
    public int? minRequestorRating;
    public bool? joinRequestsOverflow;
    public bool? random;

    /// <summary>
    /// The parameter order differs from the field order: joinMode is the fourth argument, given as
    /// a string, and sort the tenth, given as a TreeNode.
    /// </summary>
    public ClanGetListLuasrvCommand(string title, string tag, string selectedCountry, string joinMode, int? rating, int? membersCnt,
        int? availablePlaces, int? minRequestorLevel, int? minRequestorRating, TreeNode sort, bool? joinRequestsOverflow, bool? random)
        : base("clanGetList")
    {
        this.title = title;
        this.tag = tag;
        this.selectedCountry = selectedCountry;
        // A null joinMode stays null instead of being wrapped; any other string, empty included,
        // becomes a new TreeNode holding it.
        this.joinMode = joinMode == null ? null : new TreeNode(joinMode);
        this.rating = rating;
        this.membersCnt = membersCnt;
        this.availablePlaces = availablePlaces;
        this.minRequestorLevel = minRequestorLevel;
        this.minRequestorRating = minRequestorRating;
        this.sort = sort;
        this.joinRequestsOverflow = joinRequestsOverflow;
        this.random = random;
    }
}

public class ClanInviteLuasrvCommand : StreamCommand
{
    /// <summary>
    /// The user to invite, set by the constructor.
    /// </summary>
    public int userId;

    public ClanInviteLuasrvCommand(int userId) : base("clanInvite")
    {
        this.userId = userId;
    }
}

public class ClanRemoveMemberLuasrvCommand : StreamCommand
{
    /// <summary>
    /// Nullable, so the constructor also takes null in place of a member id.
    /// </summary>
    public int? memberId;

    public ClanRemoveMemberLuasrvCommand(int? memberId) : base("clanRemoveMember")
    {
        this.memberId = memberId;
    }
}

public class ClanResolveInviteLuasrvCommand : StreamCommand
{
    public int clanId;
    public bool accept;

    public ClanResolveInviteLuasrvCommand(int clanId, bool accept) : base("clanResolveInvite")
    {
        this.clanId = clanId;
        this.accept = accept;
    }
}

public class ClanResolveJoinRequestLuasrvCommand : StreamCommand
{
    /// <summary>
    /// The join request's own id, not the clan id that ClanResolveInviteLuasrvCommand takes.
    /// </summary>
    public int requestId;
    public bool accept;

    public ClanResolveJoinRequestLuasrvCommand(int requestId, bool accept) : base("clanResolveJoinRequest")
    {
        this.requestId = requestId;
        this.accept = accept;
    }
}

public class ClanSetSettingsLuasrvCommand : StreamCommand
{
    public int? emblemTplId;
    public List<int> emblems;
    public string description;
    /// <summary>
    /// Already a TreeNode here, whereas ClanGetListLuasrvCommand wraps a string itself, so a caller
    /// of this command builds the node.
    /// </summary>
    public TreeNode joinMode;
    public int? minRequestorLevel;
    public int? minRequestorRating;
    public string selectedCountry;

    /// <summary>
    /// Takes no arguments: the caller sets the fields after construction, and nullable ones it
    /// leaves unset stay null.
    /// </summary>
    public ClanSetSettingsLuasrvCommand() : base("clanSetSettings")
    {
    }
}

public class ClansSendJoinRequestLuasrvCommand : StreamCommand
{
    public int clanId;
    /// <summary>
    /// Free-form data carried as a TreeNode, built by the caller.
    /// </summary>
    public TreeNode clientData;

    public ClansSendJoinRequestLuasrvCommand() : base("clansSendJoinRequest")
    {
    }
}

public class ClearPerksLuasrvCommand : StreamCommand
{
    /// <summary>
    /// Item ids in these commands are strings, as MetaItem's InstanceID (the user's item id) is,
    /// while template ids are ints.
    /// </summary>
    public string itemId;

    public ClearPerksLuasrvCommand(string itemId) : base("clearPerks")
    {
        this.itemId = itemId;
    }
}

public class DataStreamLuasrvCommand : StreamCommand
{
    /// <summary>
    /// Set after construction together with data, a string to string map, and the context flag.
    /// </summary>
    public string event_type;
    public Dictionary<string, string> data;
    public bool context;

    public DataStreamLuasrvCommand() : base("dataStream")
    {
    }
}

public class DeleteFriendLuasrvCommand : StreamCommand
{
    public int friendId;

    public DeleteFriendLuasrvCommand() : base("deleteFriend")
    {
    }
}

/// <summary>
/// Carries no fields, only its command name; the same holds for GetMMinfo, LeaveQueue, ManualPing
/// and SceneLoaded.
/// </summary>
public class FightCreatedLuasrvCommand : StreamCommand
{
    public FightCreatedLuasrvCommand() : base("fightCreated")
    {
    }
}

public class FinishTaskLuasrvCommand : StreamCommand
{
    /// <summary>
    /// An int task id, unlike SkipQuest's dailyTaskId, which is a string.
    /// </summary>
    public int taskId;

    public FinishTaskLuasrvCommand(int taskId) : base("finishTask")
    {
        this.taskId = taskId;
    }
}

public class GetFightResultLuasrvCommand : StreamCommand
{
    /// <summary>
    /// The fight id is a string, set by the caller after construction.
    /// </summary>
    public string fightId;

    public GetFightResultLuasrvCommand() : base("getFightResult")
    {
    }
}

public class GetLeagueInfoLuasrvCommand : StreamCommand
{
    public int leagueId;

    public GetLeagueInfoLuasrvCommand(int leagueId) : base("getLeagueInfo")
    {
        this.leagueId = leagueId;
    }
}

public class GetMMinfoLuasrvCommand : StreamCommand
{
    public GetMMinfoLuasrvCommand() : base("getMMinfo")
    {
    }
}

/// <summary>
/// Asks for a page of a rating; myPlace, when true, asks for the user's own row too.
/// </summary>
public class GetRatingListCommand : StreamCommand
{
    public int ratingId;
    public int pageSize;
    public int topSize;
    public int bottomSize;
    public int nearSize;
    public string type;
    public bool myPlace;

    /// <summary>
    /// The parameterless constructor leaves every field at its default: 0, null and false.
    /// </summary>
    public GetRatingListCommand() : base("getRatingList")
    {
    }

    /// <param name="topSize">How many places from the top.</param>
    public GetRatingListCommand(int ratingId, bool myPlace, int topSize) : this()
    {
        // Sets only these three; pageSize, bottomSize and nearSize stay 0 and type stays null, so
        // (5, true, 10) yields ratingId 5, myPlace true, topSize 10 and nothing else.
        this.ratingId = ratingId;
        this.myPlace = myPlace;
        this.topSize = topSize;
    }

    /// <summary>
    /// The rating's rows (data), and the user's own place and row when asked for, from the answer.
    /// </summary>
    public static UserRatingsResponse Parse(TreeNode answer)
    {
        // The answer's layout has to match UserRatingsResponse, since the generated serializer
        // maps the whole node onto it.
        return GARDETOR.GOB.Codegen.ValueObjectSerializer.Deserialize<UserRatingsResponse>(answer);
    }
}

public class GetUserMiniDataLuasrvCommand : StreamCommand
{
    public int userId;

    public GetUserMiniDataLuasrvCommand() : base("getUserMiniData")
    {
    }
}

public class GetUserPubDataLuasrvCommand : StreamCommand
{
    public int userId;

    public GetUserPubDataLuasrvCommand(int userId) : base("getUserPubData")
    {
        this.userId = userId;
    }

    /// <summary>
    /// The player's public data from the answer's "user", with the items they wear.
    /// </summary>
    public static UserPubDataVO Parse(TreeNode answer)
    {
        TreeNode user = answer.ExtractNodeSafe("user");
        // Clan info sits inside the user node; when it is empty or default, clanInfo is set to
        // null instead of being deserialized.
        TreeNode clan = user.ExtractNode("clanInfo");
        // Each field is read by its own key from the user node; itemLifeTime is the only double
        // and isInParty the only bool.
        var pub = new UserPubDataVO
        {
            userId = user.ExtractInt("userId"),
            nick = user.ExtractString("nick"),
            level = user.ExtractInt("level"),
            avatarId = user.ExtractInt("avatarId"),
            skinId = user.ExtractInt("skinId"),
            clanInfo = clan.IsEmptyOrDefault() ? null : GARDETOR.GOB.Codegen.ValueObjectSerializer.Deserialize<ClanChatDataVO>(clan),
            isInParty = user.ExtractBool("isInParty"),
            selectedWeaponSlotId = user.ExtractInt("selectedWeaponSlotId"),
            league = user.ExtractInt("league"),
            leagueExp = user.ExtractInt("leagueExp"),
            seasonFights = user.ExtractInt("seasonFights"),
            fightWins = user.ExtractInt("fightWins"),
            itemKills = user.ExtractInt("itemKills"),
            itemDeaths = user.ExtractInt("itemDeaths"),
            itemAssists = user.ExtractInt("itemAssists"),
            bestScoreTdm = user.ExtractInt("bestScoreTdm"),
            maxFragsTdm = user.ExtractInt("maxFragsTdm"),
            itemLifeTime = user.ExtractDouble("itemLifeTime"),
            metaItems = new List<MetaItem>(),
        };
        // A null ListValue is replaced by an empty list, so the loop then runs zero times and
        // metaItems stays an empty list, never null.
        foreach (TreeNode item in user.ExtractNodeSafe("metaItems").ListValue ?? new List<TreeNode>())
        {
            // Each entry is deserialized to UserItemData and wrapped by MetaItem's user-item
            // constructor, which takes the item template from UserItem.Item.
            pub.metaItems.Add(new MetaItem(GARDETOR.GOB.Codegen.ValueObjectSerializer.Deserialize<UserItemData>(item)));
        }
        return pub;
    }
}

/// <summary>
/// Joins matchmaking with the measured ping per region; a bucketTypeId of 0 is left out.
/// </summary>
public class JoinMatchMakerLuasrvCommand : StreamCommand
{
    public Dictionary<string, int> pings;
    public int bucketTypeId;

    public JoinMatchMakerLuasrvCommand(Dictionary<string, int> pings, int bucketTypeId) : base("joinMatchMaker")
    {
        // Stores the caller's dictionary by reference, so later changes to it show in this
        // command.
        this.pings = pings;
        this.bucketTypeId = bucketTypeId;
    }
}

public class JoinQueueLuasrvCommand : StreamCommand
{
    /// <summary>
    /// A map mode id; StartFightLuasrvCommand uses mapModeTplId instead.
    /// </summary>
    public int mapModeId;

    public JoinQueueLuasrvCommand(int mapModeId) : base("joinQueue")
    {
        this.mapModeId = mapModeId;
    }
}

public class LeaveQueueLuasrvCommand : StreamCommand
{
    public LeaveQueueLuasrvCommand() : base("leaveQueue")
    {
    }
}

public class ManualPingLuasrvCommand : StreamCommand
{
    public ManualPingLuasrvCommand() : base("manualPing")
    {
    }
}

public class MuteLuasrvCommand : StreamCommand
{
    /// <summary>
    /// The target is named by nick, not by user id.
    /// </summary>
    public string nick;
    public int duration;
    public string reason;

    public MuteLuasrvCommand(string nick, int duration, string reason) : base("mute")
    {
        this.nick = nick;
        this.duration = duration;
        this.reason = reason;
    }
}

public class PartyAssignLeaderLuasrvCommand : StreamCommand
{
    /// <summary>
    /// A plain int here, while PartyRemoveMemberLuasrvCommand takes a nullable memberId.
    /// </summary>
    public int memberId;

    public PartyAssignLeaderLuasrvCommand(int memberId) : base("partyAssignLeader")
    {
        this.memberId = memberId;
    }
}

public class PartyInviteAcceptLuasrvCommand : StreamCommand
{
    public int userId;

    public PartyInviteAcceptLuasrvCommand(int userId) : base("partyInviteAccept")
    {
        this.userId = userId;
    }
}

public class PartyInviteLuasrvCommand : StreamCommand
{
    public int userId;
    /// <summary>
    /// Set with userId after construction; the constructor takes no arguments.
    /// </summary>
    public int typeTplId;

    public PartyInviteLuasrvCommand() : base("partyInvite")
    {
    }
}

public class PartyRemoveMemberLuasrvCommand : StreamCommand
{
    public int? memberId;

    public PartyRemoveMemberLuasrvCommand(int? memberId) : base("partyRemoveMember")
    {
        this.memberId = memberId;
    }
}

public class ReplaceItemLuasrvCommand : StreamCommand
{
    public string itemId;
    /// <summary>
    /// from and to are strings and cnt an int count; all are set after construction together with
    /// itemId.
    /// </summary>
    public string from;
    public string to;
    public int cnt;

    public ReplaceItemLuasrvCommand() : base("replaceItem")
    {
    }
}

public class ResolveIosPlayerIdLuasrvCommand : StreamCommand
{
    public string playerId;

    public ResolveIosPlayerIdLuasrvCommand() : base("resolveIosPlayerId")
    {
    }
}

public class RollLuasrvCommand : StreamCommand
{
    public int position;

    public RollLuasrvCommand(int position) : base("roll")
    {
        this.position = position;
    }
}

public class SceneLoadedLuasrvCommand : StreamCommand
{
    public SceneLoadedLuasrvCommand() : base("sceneLoaded")
    {
    }
}

public class SelectCountryLuasrvCommand : StreamCommand
{
    public string selectedCountry;

    public SelectCountryLuasrvCommand() : base("selectCountry")
    {
    }
}

public class SelectSupplyItemLuasrvCommand : StreamCommand
{
    /// <summary>
    /// A template id as an int, not a user item id string.
    /// </summary>
    public int itemTplId;

    public SelectSupplyItemLuasrvCommand() : base("selectSupplyItem")
    {
    }
}

public class SelectWeaponSlotLuasrvCommand : StreamCommand
{
    public int slotId;

    public SelectWeaponSlotLuasrvCommand(int slotId) : base("selectWeaponSlot")
    {
        this.slotId = slotId;
    }
}

public class SendChatMessageLuasrvCommand : StreamCommand
{
    public string text;
    public int channel;

    public SendChatMessageLuasrvCommand(string text, int channel) : base("sendChatMessage")
    {
        this.text = text;
        this.channel = channel;
    }
}

public class SendFriendInviteLuasrvCommand : StreamCommand
{
    public int userId;

    public SendFriendInviteLuasrvCommand() : base("sendFriendInvite")
    {
    }
}

public class SetIosPlayerIdLuasrvCommand : StreamCommand
{
    public string playerId;

    public SetIosPlayerIdLuasrvCommand() : base("setIosPlayerId")
    {
    }
}

public class SetSocialIdLuasrvCommand : StreamCommand
{
    public string type;
    public string socialId;
    public string token;
    /// <summary>
    /// Set after construction together with type, socialId and token.
    /// </summary>
    public List<string> friendIds;

    public SetSocialIdLuasrvCommand() : base("setSocialId")
    {
    }
}

public class SkinItemLuasrvCommand : StreamCommand
{
    public string itemId;
    /// <summary>
    /// Null puts the item back to its standard look: MetaItem.ReplaceStandard sends null here with
    /// the item's InstanceID.
    /// </summary>
    public int? itemSkinId;

    public SkinItemLuasrvCommand(string itemId, int? itemSkinId) : base("skinItem")
    {
        this.itemId = itemId;
        this.itemSkinId = itemSkinId;
    }
}

public class SkipQuestLuasrvCommand : StreamCommand
{
    public string dailyTaskId;

    public SkipQuestLuasrvCommand(string dailyTaskId) : base("skipQuest")
    {
        this.dailyTaskId = dailyTaskId;
    }
}

/// <summary>
/// Watches a user's fight; a userId of 0 is left out.
/// </summary>
public class SpectateLuasrvCommand : StreamCommand
{
    public int userId;

    public SpectateLuasrvCommand() : base("spectate")
    {
    }
}

/// <summary>
/// One entry of StartFight's members list: a user id with the team id it fights for.
/// </summary>
public class FightMember
{
    public int userId;
    public int teamId;
}

public class StartFightLuasrvCommand : StreamCommand
{
    public int mapModeTplId;
    public List<FightMember> members;
    public Dictionary<string, int> pings;
    public bool fairplay;

    public StartFightLuasrvCommand() : base("startFight")
    {
    }
}

/// <summary>
/// Buys store items: their ids (as text) to how many of each.
/// </summary>
public class StoreBuyItemLuasrvCommand : StreamCommand
{
    /// <summary>
    /// Keys are store item ids as text: MetaItem.Buy sends { storeItem.id.ToString(), count }, so
    /// buying store item 12 three times gives { "12": 3 }.
    /// </summary>
    public Dictionary<string, int> items;
    /// <summary>
    /// MetaItem.Buy passes its InstanceID here, which is null when the user holds no item of it.
    /// </summary>
    public string onScreenItemId;

    public StoreBuyItemLuasrvCommand() : base("storeBuyItem")
    {
    }
}

public class StoreCustomDataLuasrvCommand : StreamCommand
{
    public string key;
    public string val;

    /// <summary>
    /// Both key and value are strings, so other values must be turned into text first.
    /// </summary>
    public StoreCustomDataLuasrvCommand(string key, string val) : base("storeCustomData")
    {
        this.key = key;
        this.val = val;
    }
}
