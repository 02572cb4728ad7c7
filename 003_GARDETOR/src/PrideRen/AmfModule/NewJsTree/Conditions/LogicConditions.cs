using System;
using System.Collections.Generic;
using PrideRen.AmfModule.NewJsTree.Service;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.AmfModule.NewJsTree.Conditions
{
    /// <summary>
    /// A condition over the values of its arguments.
    /// </summary>
    public abstract class OperandsCondition : JsCondition
    {
        protected readonly List<JsMethod> _operands = new List<JsMethod>();

        public override void ParseArguments(TreeNode args, Func<TreeNode, JsMethod> parser)
        {
            foreach (TreeNode arg in args.ListValue)
            {
                _operands.Add(parser(arg));
            }
        }

        protected bool IsTrue(int index, IContext context)
        {
            return JsTools.ToBool(_operands[index].Evaluate(context));
        }
    }

    /// <summary>
    /// True when every argument is; stops at the first false one.
    /// </summary>
    public sealed class AndCondition : OperandsCondition
    {
        public override bool Invoke(IContext context)
        {
            for (int i = 0; i < _operands.Count; i++)
            {
                if (!IsTrue(i, context))
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// True when any argument is; stops at the first true one.
    /// </summary>
    public sealed class OrCondition : OperandsCondition
    {
        public override bool Invoke(IContext context)
        {
            for (int i = 0; i < _operands.Count; i++)
            {
                if (IsTrue(i, context))
                {
                    return true;
                }
            }
            return false;
        }
    }

    public sealed class NotCondition : OperandsCondition
    {
        public override bool Invoke(IContext context)
        {
            return !IsTrue(0, context);
        }
    }
}
