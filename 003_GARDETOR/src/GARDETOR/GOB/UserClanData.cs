/*
 * The user's clan data, with the user's member id added.
 */
namespace GARDETOR.GOB
{
    public class UserClanData : ClanData
    {
        public int memberId;

        public bool IsLocalPlayerLeader()
        {
            return leaderId == UserStorage.Get.CurrentUser.id;
        }
    }
}
