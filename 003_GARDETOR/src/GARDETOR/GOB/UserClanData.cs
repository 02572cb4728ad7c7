namespace GARDETOR.GOB
{
    public class UserClanData : ClanData
    {
        public int memberId;
    }
}
