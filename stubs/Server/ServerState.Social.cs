// Stand-in servers: the clans, parties and battle queue the game server keeps.
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace StandInServers
{
    public class Party
    {
        public string Id;
        public int LeaderId;
        public int TypeTplId;
        public readonly List<int> Members = new List<int>();
    }

    public partial class ServerState
    {
        /// <summary>
        /// The clans as the data file gives them: id, title, tag, emblemTplId, leaderId, maxMembers
        /// and "members", their users' ids.
        /// </summary>
        public readonly List<TreeNode> Clans = new List<TreeNode>();
        public readonly List<Party> Parties = new List<Party>();

        /// <summary>
        /// The clans each user is invited to, and the users each user is invited by to a party.
        /// </summary>
        public readonly HashSet<(int userId, int clanId)> ClanInvites = new HashSet<(int userId, int clanId)>();
        public readonly HashSet<(int userId, int inviterId)> PartyInvites = new HashSet<(int userId, int inviterId)>();

        /// <summary>
        /// The users in the battle queue, with the map mode each asked for (0 for any).
        /// </summary>
        public readonly Dictionary<int, int> Queue = new Dictionary<int, int>();
    }
}
