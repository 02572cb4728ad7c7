using System.Collections.Generic;

namespace GARDETOR.GOB
{
    public class UserClanData
    {
        public int memberId;
        public int id;
        public string description;
        public string title;
        public string tag;
        public int emblemTplId;
        public int leaderId;
        public int rating;
        public int minRequestorLevel;
        public int minRequestorRating;
        public string joinMode;
        public string selectedCountry;
        public List<int> emblems;
        public int membersCnt;
        public int maxMembers;
        public Dictionary<int, ClanMember> clanMembersMap;
        public Dictionary<string, int> attrs;

        /// <summary>
        /// Called by the serializer once every field is filled.
        /// </summary>
        public void OnDeserialize()
        {
        }
    }
}
