/*
 * String keys for user flags: admin, cheater, tester and chat moderator.
 */
namespace Data.User
{
    public static class UserFlags
    {
        public const string Admin = "admin";
        public const string Cheater = "cheater";
        public const string Tester = "tester";
        public const string ChatModerator = "chatModerator";
    }
}
