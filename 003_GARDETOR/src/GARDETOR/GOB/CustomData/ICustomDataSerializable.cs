/*
 * Converts an object to a TreeNode, with a settable Path node alongside.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.CustomData
{
    public interface ICustomDataSerializable
    {
        TreeNode Path { get; set; }

        TreeNode ToTreeNode();
    }
}
