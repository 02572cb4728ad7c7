using System;
using System.Collections.Generic;
using System.Linq;
using PrideRen.AmfModule.NewJsTree;
using PrideRen.AmfModule.NewJsTree.Values;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.JsTree
{
    /// <summary>
    /// Builds script conditions from server trees. A call is a dictionary with one entry, the
    /// method's name and its argument list (a single argument may stand alone), e.g.
    /// {"and": [{"country": ["RU"]}, {"not": {"haveFlag": "tester"}}]}; any other value is a
    /// literal. A method's name is its class name without the Condition or Context ending, starting
    /// in lower case.
    /// </summary>
    public sealed class GoBJsTree
    {
        private static GoBJsTree _instance;

        private readonly Dictionary<string, Type> _methods = new Dictionary<string, Type>();

        private GoBJsTree()
        {
            foreach (Type type in typeof(GoBJsTree).Assembly.GetTypes())
            {
                if (typeof(JsMethod).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    _methods[ScriptName(type.Name)] = type;
                }
            }
        }

        public static GoBJsTree Get()
        {
            return _instance ?? (_instance = new GoBJsTree());
        }

        /// <summary>
        /// Null for a missing node. An unknown name or bad arguments give a method that fails when
        /// evaluated, so the condition never holds.
        /// </summary>
        public JsMethod ParseAsBlindTree(TreeNode node)
        {
            if (node == null || node.NodeType == TreeNodeType.TnNULL)
            {
                return null;
            }
            if (node.DictionaryValue == null)
            {
                return new JsConstant(ValueOf(node));
            }
            if (node.DictionaryValue.Count != 1)
            {
                return Fail("a script call has one name: " + node);
            }

            KeyValuePair<string, TreeNode> call = node.DictionaryValue.First();
            Type type;
            if (!_methods.TryGetValue(call.Key, out type))
            {
                return Fail("unknown script method " + call.Key);
            }
            var method = (JsMethod)Activator.CreateInstance(type);
            TreeNode args = call.Value != null && call.Value.ListValue != null ? call.Value : new TreeNode(new List<TreeNode> { call.Value });
            try
            {
                method.ParseArguments(args, ParseAsBlindTree);
            }
            catch (Exception e)
            {
                return Fail(string.Format("bad arguments of {0}: {1} ({2})", call.Key, args, e.Message));
            }
            return method;
        }

        private static string ScriptName(string name)
        {
            foreach (string ending in new[] { "Condition", "Context" })
            {
                if (name.EndsWith(ending))
                {
                    name = name.Substring(0, name.Length - ending.Length);
                }
            }
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        private static object ValueOf(TreeNode node)
        {
            switch (node.NodeType)
            {
                case TreeNodeType.TnBOOL:
                    return node.BoolValue;
                case TreeNodeType.TnINT:
                    return node.IntValue;
                case TreeNodeType.TnDOUBLE:
                    return node.DoubleValue;
                default:
                    return node.StringValue;
            }
        }

        private static JsMethod Fail(string message)
        {
            Logs.Add("GoBJsTree: " + message, LoggerLevel.ERROR);
            return new FailedMethod(message);
        }

        private sealed class FailedMethod : JsMethod<object>
        {
            private readonly string _message;

            public FailedMethod(string message)
            {
                _message = message;
            }

            public override object Invoke(IContext context)
            {
                context.Error = _message;
                if (context.Log != null)
                {
                    context.Log.Add(_message);
                }
                return null;
            }
        }
    }
}
