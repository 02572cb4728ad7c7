using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// Readers for server trees. A key that is missing or holds null gives the default.
/// </summary>
public static partial class ElmenexHelpers
{
    /// <summary>
    /// The model's value, or an empty node for a missing model, so that its getters give 0, null or
    /// false.
    /// </summary>
    public static TreeNode GetContainer(this LuasrvModel<TreeNode, int> model)
    {
        return model == null || model.Container == null ? new TreeNode() : model.Container;
    }

    public static bool IsEmptyOrDefault(this LuasrvModel<TreeNode, int> model)
    {
        return model == null || model.Childs == null && IsEmptyOrDefault(model.Container);
    }

    /// <summary>
    /// True for null, an empty node, false, 0, an empty string and an empty list or dictionary.
    /// </summary>
    public static bool IsEmptyOrDefault(this TreeNode node)
    {
        switch (node == null ? TreeNodeType.TnNULL : node.NodeType)
        {
            case TreeNodeType.TnBOOL:
                return !node.BoolValue;
            case TreeNodeType.TnINT:
            case TreeNodeType.TnDOUBLE:
                return node.DoubleValue == 0;
            case TreeNodeType.TnSTRING:
                return string.IsNullOrEmpty(node.StringValue);
            case TreeNodeType.TnLIST:
                return node.ListValue.Count == 0;
            case TreeNodeType.TnDICTIONARY:
                return node.DictionaryValue.Count == 0;
            default:
                return true;
        }
    }

    public static TreeNode ExtractNode(this TreeNode node, string key, TreeNode def = null)
    {
        TreeNode value;
        if (node == null || node.DictionaryValue == null || !node.DictionaryValue.TryGetValue(key, out value) || value == null)
        {
            return def;
        }
        return value;
    }

    /// <summary>
    /// Like ExtractNode, with an empty node in place of null.
    /// </summary>
    public static TreeNode ExtractNodeSafe(this TreeNode node, string key)
    {
        return ExtractNode(node, key) ?? new TreeNode();
    }

    public static int ExtractInt(this TreeNode node, string key, int def = 0)
    {
        TreeNode value = ExtractNode(node, key);
        return value == null ? def : value.IntValue;
    }

    public static double ExtractDouble(this TreeNode node, string key, double def = 0)
    {
        TreeNode value = ExtractNode(node, key);
        return value == null ? def : value.DoubleValue;
    }

    public static bool ExtractBool(this TreeNode node, string key, bool def = false)
    {
        TreeNode value = ExtractNode(node, key);
        return value == null ? def : value.BoolValue;
    }

    public static string ExtractString(this TreeNode node, string key, string def = null)
    {
        TreeNode value = ExtractNode(node, key);
        return value == null ? def : value.StringValue;
    }
}
