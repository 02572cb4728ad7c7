using System;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.AmfModule.NewJsTree
{
    /// <summary>
    /// One call of a script tree. The parser builds it and hands it its arguments once; it is then
    /// evaluated against a context as often as needed.
    /// </summary>
    public abstract class JsMethod
    {
        /// <summary>
        /// Reads the call's argument list. parser turns an argument node into a method.
        /// </summary>
        public virtual void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
        {
        }

        /// <summary>
        /// The result as an object, whatever the method's own result type.
        /// </summary>
        public abstract object Evaluate(IContext context);
    }

    public abstract class JsMethod<T> : JsMethod
    {
        public abstract T Invoke(IContext context);

        public override object Evaluate(IContext context)
        {
            return Invoke(context);
        }
    }
}
