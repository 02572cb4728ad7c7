/*
 * Defines the user flag names (admin, cheater, tester, chat moderator) as shared string constants.
 */
using PrideRen.StreamTransport;
using evbenia.DataObject;
using evbenia.System.command;
using uLink;
using UnityEngine;

namespace data.user
{
    public static class UserFlags
    {
        public const string Admin = "admin";
        public const string Cheater = "cheater";
        public const string Tester = "tester";
        public const string ChatModerator = "chatModerator";
    }
}
