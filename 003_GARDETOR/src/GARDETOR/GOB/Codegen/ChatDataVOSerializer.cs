using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Fills ChatDataVO from a user's mini data, which carries the keys of the user's own data.
    /// </summary>
    public sealed class ChatDataVOSerializer : KeyedValueObjectSerializer<ChatDataVO>
    {
        protected override void Fill(ChatDataVO result, Func<string, TreeNode> read)
        {
            result.userId = read("id").IntValue;
            result.nick = read("nick").StringValue;
            result.selectedCountry = read("selectedCountry").StringValue;
            result.avatarId = read("avatarId").IntValue;
            TreeNode clanInfo = read("clanInfo");
            result.clanInfo = ElmenexHelpers.IsEmptyOrDefault(clanInfo) ? null : ValueObjectSerializer.Deserialize<ClanChatDataVO>(clanInfo);
        }
    }
}
