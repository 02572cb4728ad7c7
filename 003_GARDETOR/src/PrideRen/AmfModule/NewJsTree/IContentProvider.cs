/*
 * Gives a context's scripts the content found at a path of tree nodes.
 */
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.AmfModule.NewJsTree
{
    public interface IContentProvider
    {
        object GetContentByPath(TreeNode[] path);
    }
}
