/*
 * A clan member's online state, current fight and party, and chat identity.
 */
namespace GARDETOR.GOB
{
    public class ClanMember
    {
        public double lastOnline;
        public string fightId;
        public string partyId;
        public int id;
        public bool online;
        public Codegen.ChatDataVO chatData;
    }
}
