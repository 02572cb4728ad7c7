/*
 * Fills a BattleModeTypes record's id from the server tree, through the keyed serializer base.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
    public sealed class BattleModeTypesSerializer : KeyedValueObjectSerializer<BattleModeTypes>
    {
        protected override void Fill(BattleModeTypes result, Func<string, TreeNode> read)
        {
            result.id = read("id").IntValue;
        }
    }
}
