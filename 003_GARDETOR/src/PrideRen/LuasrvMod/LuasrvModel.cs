/*
 * Copies a TreeNode message into a tree of AMF arrays. Create fills a new model from the message.
 * Fill puts keyed entries into the array's named slots and list items, in order, into its dense
 * part. ToValue returns scalar nodes as their plain values and recurses through Fill for anything
 * else, so nested maps and lists become nested AmfArray objects.
 */
using Interlace.Amf;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.LuasrvMod
{
    /// <summary>
    /// A server message as the older code reads it: an AMF array whose entries are ints, doubles,
    /// strings, bools and nested arrays.
    /// </summary>
    public class LuasrvModel : AmfArray
    {
        public static LuasrvModel Create(TreeNode message)
        {
            var model = new LuasrvModel();
            Fill(model, message);
            return model;
        }

        private static void Fill(AmfArray array, TreeNode node)
        {
            // A node may carry both a map and a list, and both parts are copied.
            if (node.DictionaryValue != null)
            {
                foreach (var pair in node.DictionaryValue)
                {
                    array[pair.Key] = ToValue(pair.Value);
                }
            }
            if (node.ListValue != null)
            {
                foreach (TreeNode item in node.ListValue)
                {
                    array.DenseElements.Add(ToValue(item));
                }
            }
        }

        private static object ToValue(TreeNode node)
        {
            // A null node gives null, the same as an explicit null node, instead of throwing.
            switch (node == null ? TreeNodeType.TnNULL : node.NodeType)
            {
                case TreeNodeType.TnNULL:
                    return null;
                case TreeNodeType.TnBOOL:
                    return node.BoolValue;
                case TreeNodeType.TnINT:
                    return node.IntValue;
                case TreeNodeType.TnDOUBLE:
                    return node.DoubleValue;
                case TreeNodeType.TnSTRING:
                    return node.StringValue;
                // Every other node type becomes a nested array; a node with neither a map nor a
                // list gives an empty one.
                default:
                    var array = new AmfArray();
                    Fill(array, node);
                    return array;
            }
        }
    }
}
