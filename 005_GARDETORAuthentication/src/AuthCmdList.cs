/*
 * Names of the server authentication commands. GetCmdName turns a bare name into the path segment
 * that AsyncCmdWebRequest appends to the API URL.
 */
namespace GARDETOR.Authentication
{      public static class AuthCmdList
       {
            public const string CMD_FIELDCHECK = "fieldCheck";
            public const string CMD_LOGIN = "login";
            public const string CMD_CREATE_ACCOUNT = "createAccount";
            public const string CMD_CREATE_USER = "createUser";
            public const string CMD_ENTER = "enter";
            public const string CMD_GET_USERS = "getUsers";
            public const string CMD_RESET_PWD_CODE= "getResetPasswordCode";
            public const string CMD_CONFIRM_RESET_CODE= "confirmResetPasswordCode";
            public const string CMD_CHECK_CROSS_PROJECT_TOKEN= "checkCrossProjectToken";
            public const string CMD_GET_CONFIG= "getConfig";
            public const string CMD_LOGIN_BY_SOCIAL_ID = "loginBySocialId";
            public const string CMD_CREATE_ACCOUNT_BY_SOCIAL_ID = "createAccountBySocialId";

            const string AUTH_CMD_PREFIX = "auth.";

            /// <summary>
            /// Prepends the fixed prefix without checking the input, so CMD_LOGIN becomes
            /// "auth.login" and an already prefixed "auth.login" becomes "auth.auth.login".
            /// </summary>
            public static string GetCmdName(string cmdName)
            {
                return AUTH_CMD_PREFIX + cmdName;
            }
        }
}
