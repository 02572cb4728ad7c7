// Stand-in game server: players' public data, clans and parties. A clan member's member id is the
// member's user id. The user's clan and party go with the user's data ("userClan", "userParty", an
// empty record for none) and are pushed to the members as they change.
using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace StandInServers
{
    public partial class GameServer
    {
        private void AddSocialCommands()
        {
            _commands["getUserPubData"] = GetPubData;
            _commands["clanGetList"] = ClanGetList;
            _commands["clanCreate"] = ClanCreate;
            _commands["clanInvite"] = ClanInvite;
            _commands["clanResolveInvite"] = (client, command) => ResolveClanInvite(client.User, command.ExtractInt("clanId"), command.ExtractBool("accept"));
            _commands["clanRemoveMember"] = ClanRemoveMember;
            _commands["clanAssignLeader"] = ClanAssignLeader;
            _commands["partyInvite"] = (client, command) => InviteToParty(client.User, command.ExtractInt("userId"), command.ExtractInt("typeTplId"));
            _commands["partyInviteAccept"] = PartyInviteAccept;
            _commands["partyRemoveMember"] = PartyRemoveMember;
            _commands["sendFriendInvite"] = SendFriendInvite;
            _commands["deleteFriend"] = DeleteFriend;
        }

        /// <summary>
        /// The player's profile with their clan, whether they are in a party, and the items they wear;
        /// a player of the data file's ratings has an id and a nick only.
        /// </summary>
        private TreeNode GetPubData(Client client, TreeNode command)
        {
            int id = command.ExtractInt("userId");
            User user = UserById(id);
            if (user == null)
            {
                TreeNode player = _state.Ratings.DictionaryValue.Values.SelectMany(r => r.ListValue).FirstOrDefault(p => p.ExtractInt("id") == id);
                return player == null ? Error("Unknown user") : ServerState.Map(("user", ServerState.Map(("userId", id), ("nick", player.ExtractString("nick")))));
            }
            var pub = new Dictionary<string, TreeNode>(user.Profile)
            {
                ["userId"] = new TreeNode(user.Id),
                ["isInParty"] = new TreeNode(PartyOf(user) != null),
                ["metaItems"] = new TreeNode(Items(user).Where(r => Count(r, "doll") > 0).ToList()),
            };
            TreeNode clan = ClanOf(user);
            if (clan != null)
            {
                pub["clanInfo"] = ClanInfo(clan);
            }
            return ServerState.Map(("user", new TreeNode(pub)));
        }

        /// <summary>
        /// The clans whose title or tag holds the title asked for.
        /// </summary>
        private TreeNode ClanGetList(Client client, TreeNode command)
        {
            string text = command.ExtractString("title") ?? string.Empty;
            var clans = _state.Clans.Where(c => (c.ExtractString("title") + " " + c.ExtractString("tag")).Contains(text, StringComparison.OrdinalIgnoreCase));
            return ServerState.Map(("clans", new TreeNode(clans.Select(c => ClanWire(c, 0)).ToList())));
        }

        /// <summary>
        /// A user in no clan makes one with a free title and tag, paying clanSettings.createCost from
        /// the bag, and leads it.
        /// </summary>
        private TreeNode ClanCreate(Client client, TreeNode command)
        {
            string title = command.ExtractString("title"), tag = command.ExtractString("tag");
            if (ClanOf(client.User) != null || _state.Clans.Any(c => c.ExtractString("title") == title || c.ExtractString("tag") == tag))
            {
                return Error(ClanOf(client.User) != null ? "Already in a clan" : "Clan name is taken");
            }
            TreeNode settings = _state.Content.ExtractNodeSafe("clanSettings").DictionaryValue.Values.First();
            var cost = settings.ExtractNodeSafe("createCost").DictionaryValue ?? new Dictionary<string, TreeNode>();
            if (cost.Any(price => Items(client.User).Where(r => Template(r) == int.Parse(price.Key)).Sum(r => Count(r, "bag")) < price.Value.IntValue))
            {
                return Error("Not enough money");
            }
            var changed = new Dictionary<string, TreeNode>();
            foreach (var price in cost)
            {
                TreeNode record = Items(client.User).First(r => Template(r) == int.Parse(price.Key));
                Put(changed, record, "bag", Count(record, "bag") - price.Value.IntValue);
            }
            ChangeUserData(client.User, ServerState.Map(("userItems", new TreeNode(changed))));
            TreeNode clan = ServerState.Map(("id", _state.Clans.Select(c => c.ExtractInt("id")).DefaultIfEmpty(0).Max() + 1), ("title", title),
                ("tag", tag), ("emblemTplId", command.ExtractInt("emblem")), ("leaderId", client.User.Id),
                ("maxMembers", settings.ExtractInt("maxMembers")), ("members", new TreeNode(new List<TreeNode> { new TreeNode(client.User.Id) })));
            _state.Clans.Add(clan);
            PushClan(clan);
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// A clan's leader invites a user in no clan.
        /// </summary>
        private TreeNode ClanInvite(Client client, TreeNode command)
        {
            TreeNode clan = ClanOf(client.User);
            User user = UserById(command.ExtractInt("userId"));
            if (clan == null || clan.ExtractInt("leaderId") != client.User.Id || user == null || ClanOf(user) != null)
            {
                return Error("Cannot invite");
            }
            _state.ClanInvites.Add((user.Id, clan.ExtractInt("id")));
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// The user answers a clan's invite; accepting joins the clan.
        /// </summary>
        public TreeNode ResolveClanInvite(User user, int clanId, bool accept)
        {
            lock (_state.Sync)
            {
                TreeNode clan = _state.Clans.Find(c => c.ExtractInt("id") == clanId);
                if (!_state.ClanInvites.Remove((user.Id, clanId)) || clan == null || (accept && ClanOf(user) != null))
                {
                    return Error("No invite");
                }
                if (accept)
                {
                    clan.ExtractNode("members").ListValue.Add(new TreeNode(user.Id));
                    PushClan(clan);
                }
                return ServerState.Map(("status", true));
            }
        }

        /// <summary>
        /// A member leaves, or the leader removes another member; the leader stays.
        /// </summary>
        private TreeNode ClanRemoveMember(Client client, TreeNode command)
        {
            TreeNode clan = ClanOf(client.User);
            User member = UserById(command.ExtractInt("memberId"));
            if (clan == null || member == null || ClanOf(member) != clan || member.Id == clan.ExtractInt("leaderId")
                || (member != client.User && clan.ExtractInt("leaderId") != client.User.Id))
            {
                return Error("Cannot remove");
            }
            clan.ExtractNode("members").ListValue.RemoveAll(id => id.IntValue == member.Id);
            PushClan(clan, member);
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// The clan's leader makes another member the leader.
        /// </summary>
        private TreeNode ClanAssignLeader(Client client, TreeNode command)
        {
            TreeNode clan = ClanOf(client.User);
            User member = UserById(command.ExtractInt("memberId"));
            if (clan == null || clan.ExtractInt("leaderId") != client.User.Id || member == null || member == client.User || ClanOf(member) != clan)
            {
                return Error("Cannot assign leader");
            }
            clan.DictionaryValue["leaderId"] = new TreeNode(member.Id);
            PushClan(clan);
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// The user invites a player to the user's party, made for the invite if the user has none;
        /// the player gets the invite as mail.
        /// </summary>
        public TreeNode InviteToParty(User user, int userId, int typeTplId)
        {
            lock (_state.Sync)
            {
                User invited = UserById(userId);
                if (invited == null || invited == user)
                {
                    return Error("Cannot invite");
                }
                Party party = PartyOf(user);
                if (party == null)
                {
                    party = new Party { Id = ServerState.NewToken(), LeaderId = user.Id, TypeTplId = typeTplId };
                    party.Members.Add(user.Id);
                    _state.Parties.Add(party);
                    PushParty(party);
                }
                _state.PartyInvites.Add((invited.Id, user.Id));
                TreeNode decoration = _state.Content.ExtractNodeSafe("chatDecorations").DictionaryValue.Values.First(d => d.ExtractInt("mailAction") == 1);
                TreeNode mail = ServerState.Map(("cmd", "chatMessage"), ("chatDecorationId", decoration.ExtractInt("id")), ("userId", user.Id),
                    ("nick", user.Nick), ("text", user.Nick + " invites you to a party"), ("time", Now()));
                Clients(c => c.User == invited).ForEach(c => c.Write(mail));
                return ServerState.Map(("status", true));
            }
        }

        /// <summary>
        /// The user, in no party, joins the party of a player who invited them.
        /// </summary>
        private TreeNode PartyInviteAccept(Client client, TreeNode command)
        {
            Party party = PartyOf(UserById(command.ExtractInt("userId")));
            if (!_state.PartyInvites.Remove((client.User.Id, command.ExtractInt("userId"))) || party == null || PartyOf(client.User) != null)
            {
                return Error("No invite");
            }
            party.Members.Add(client.User.Id);
            PushParty(party);
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// A member leaves, or the leader removes another member; a party left with one member ends,
        /// and one whose leader left is led by its first member.
        /// </summary>
        private TreeNode PartyRemoveMember(Client client, TreeNode command)
        {
            Party party = PartyOf(client.User);
            User member = UserById(command.ExtractInt("memberId"));
            if (party == null || member == null || !party.Members.Contains(member.Id) || (member != client.User && party.LeaderId != client.User.Id))
            {
                return Error("Cannot remove");
            }
            party.Members.Remove(member.Id);
            var left = new List<User> { member };
            if (party.Members.Count < 2)
            {
                _state.Parties.Remove(party);
                left.AddRange(party.Members.Select(UserById));
                party.Members.Clear();
            }
            party.LeaderId = party.Members.Contains(party.LeaderId) ? party.LeaderId : party.Members.FirstOrDefault();
            PushParty(party, left.ToArray());
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// The user's invite to a player ("userFriends": pending "out" for the user, "in" for the
        /// player); inviting a player whose invite the user awaits makes them friends (pending empty).
        /// </summary>
        private TreeNode SendFriendInvite(Client client, TreeNode command)
        {
            User friend = UserById(command.ExtractInt("userId"));
            TreeNode mine = client.User.Data.ExtractNodeSafe("userFriends").ExtractNode(command.ExtractInt("userId").ToString());
            if (friend == null || friend == client.User || (mine != null && mine.ExtractString("pending") != "in"))
            {
                return Error("Cannot invite");
            }
            SetFriend(client.User, friend, mine == null ? "out" : string.Empty);
            SetFriend(friend, client.User, mine == null ? "in" : string.Empty);
            return ServerState.Map(("status", true));
        }

        /// <summary>
        /// Ends a friendship or an invite, for both players.
        /// </summary>
        private TreeNode DeleteFriend(Client client, TreeNode command)
        {
            User friend = UserById(command.ExtractInt("friendId"));
            if (friend == null || client.User.Data.ExtractNodeSafe("userFriends").ExtractNode(friend.Id.ToString()) == null)
            {
                return Error("Not a friend");
            }
            ChangeUserData(client.User, ServerState.Map(("userFriends", ServerState.Map((friend.Id.ToString(), new TreeNode())))));
            ChangeUserData(friend, ServerState.Map(("userFriends", ServerState.Map((client.User.Id.ToString(), new TreeNode())))));
            return ServerState.Map(("status", true));
        }

        private void SetFriend(User user, User friend, string pending)
        {
            TreeNode record = ServerState.Map(("id", friend.Id), ("pending", pending), ("createTime", Now()), ("userMiniData", MiniData(friend)));
            ChangeUserData(user, ServerState.Map(("userFriends", ServerState.Map((friend.Id.ToString(), record)))));
        }

        /// <summary>
        /// The user, alone or leading a party, is put in the battle queue of the map mode with the
        /// party's members; the fight is made by the game server's matchmaking, not here.
        /// </summary>
        private TreeNode JoinQueue(Client client, TreeNode command)
        {
            Party party = PartyOf(client.User);
            if (party != null && party.LeaderId != client.User.Id)
            {
                return Error("Only the party leader joins the queue");
            }
            foreach (int id in party == null ? new List<int> { client.User.Id } : party.Members)
            {
                _state.Queue[id] = command.ExtractInt("mapModeId");
            }
            return ServerState.Map(("status", true));
        }

        private User UserById(int id)
        {
            return _state.Users.Find(u => u.Id == id);
        }

        private TreeNode ClanOf(User user)
        {
            return _state.Clans.Find(c => c.ExtractNodeSafe("members").ListValue.Any(id => id.IntValue == user.Id));
        }

        private Party PartyOf(User user)
        {
            return user == null ? null : _state.Parties.Find(p => p.Members.Contains(user.Id));
        }

        private TreeNode ClanRecord(User user)
        {
            TreeNode clan = ClanOf(user);
            return clan == null ? ServerState.Map() : ClanWire(clan, user.Id);
        }

        /// <summary>
        /// The clan as the client reads it (UserClanData), for the member of the id.
        /// </summary>
        private TreeNode ClanWire(TreeNode clan, int memberId)
        {
            List<int> members = clan.ExtractNode("members").ListValue.Select(id => id.IntValue).ToList();
            var wire = new Dictionary<string, TreeNode>(clan.DictionaryValue)
            {
                ["memberId"] = new TreeNode(memberId),
                ["membersCnt"] = new TreeNode(members.Count),
                ["emblems"] = new TreeNode(new List<TreeNode> { clan.ExtractNode("emblemTplId") }),
                ["membersCL"] = Members(members),
            };
            wire.Remove("members");
            return new TreeNode(wire);
        }

        private TreeNode PartyRecord(User user)
        {
            Party party = PartyOf(user);
            return party == null ? ServerState.Map() : ServerState.Map(("id", party.Id), ("leaderId", party.LeaderId), ("memberId", user.Id),
                ("typeTplId", party.TypeTplId), ("membersCL", Members(party.Members)));
        }

        private TreeNode Members(List<int> ids)
        {
            return new TreeNode(ids.ToDictionary(id => id.ToString(), id => ServerState.Map(("id", id), ("online", Clients(c => c.User != null && c.User.Id == id).Count > 0),
                ("userMiniData", MiniData(UserById(id))))));
        }

        /// <summary>
        /// Who the user is, as lists of players show them: id, nick and the user's clan.
        /// </summary>
        private TreeNode MiniData(User user)
        {
            TreeNode clan = ClanOf(user);
            return ServerState.Map(("id", user.Id), ("nick", user.Nick), ("clanInfo", clan == null ? null : ClanInfo(clan)));
        }

        private static TreeNode ClanInfo(TreeNode clan)
        {
            return ServerState.Map(("id", clan.ExtractInt("id")), ("title", clan.ExtractString("title")),
                ("tag", clan.ExtractString("tag")), ("emblemTplId", clan.ExtractInt("emblemTplId")));
        }

        private void PushClan(TreeNode clan, params User[] left)
        {
            foreach (User user in clan.ExtractNode("members").ListValue.Select(id => UserById(id.IntValue)).Concat(left))
            {
                Push(user, "userClan", ClanRecord(user));
            }
        }

        private void PushParty(Party party, params User[] left)
        {
            foreach (User user in party.Members.Select(UserById).Concat(left))
            {
                Push(user, "userParty", PartyRecord(user));
            }
        }

        private void Push(User user, string key, TreeNode record)
        {
            TreeNode message = ServerState.Map(("cmd", "userDataChanged"), ("data", ServerState.Map((key, record))));
            Clients(c => c.User == user).ForEach(c => c.Write(message));
        }
    }
}
