namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Who a player is, as chat, party, clan and rating lists show them.
    /// </summary>
    public class ChatDataVO
    {
        public int userId;
        public string nick;
        public string selectedCountry;
        public int avatarId;
        public ClanChatDataVO clanInfo;

        public ChatDataVO()
        {
        }

        public ChatDataVO(UserData user)
        {
            userId = user.id;
            nick = user.nick;
            selectedCountry = user.selectedCountry;
        }

        public bool IsSelf
        {
            get { return userId == UserStorage.Get.CurrentUser.id; }
        }
    }
}
