/*
 * Fills a ChatChannels record's id and code, both read as integers, through the keyed serializer
 * base.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ChatChannelsSerializer : KeyedValueObjectSerializer<ChatChannels>
    {
        protected override void Fill(ChatChannels result, Func<string, TreeNode> read)
        {
            result.id = read("id").IntValue;
            result.code = read("code").IntValue;
        }
    }
}
