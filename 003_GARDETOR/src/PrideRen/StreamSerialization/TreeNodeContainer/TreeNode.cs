/*
 * Wraps one decoded value with a type tag that its constructor sets. The getters read the value by
 * the tag, converting between numbers and text, while ListValue and DictionaryValue just cast it.
 * ToString writes the node and its children as JSON-like text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PrideRen.StreamSerialization.TreeNodeContainer
{
    /// <summary>
    /// One decoded value of a server message: a bool, a number, a string, a list or a dictionary of
    /// nodes. A null value inside a list or dictionary is held as null. The typed getters convert
    /// between numbers and text and give 0, null or false where nothing converts.
    /// </summary>
    public class TreeNode
    {
        private readonly object _value;

        /// <summary>
        /// Leaves _value null, so every typed getter gives its empty result.
        /// </summary>
        public TreeNode()
        {
            NodeType = TreeNodeType.TnNULL;
        }

        public TreeNode(bool value) : this(TreeNodeType.TnBOOL, value)
        {
        }

        public TreeNode(int value) : this(TreeNodeType.TnINT, value)
        {
        }

        public TreeNode(double value) : this(TreeNodeType.TnDOUBLE, value)
        {
        }

        public TreeNode(string value) : this(TreeNodeType.TnSTRING, value)
        {
        }

        public TreeNode(List<TreeNode> value) : this(TreeNodeType.TnLIST, value)
        {
        }

        public TreeNode(Dictionary<string, TreeNode> value) : this(TreeNodeType.TnDICTIONARY, value)
        {
        }

        private TreeNode(TreeNodeType type, object value)
        {
            NodeType = type;
            _value = value;
        }

        public TreeNodeType NodeType { get; private set; }

        public bool BoolValue
        {
            // False for any node that is not a bool, including a string "true".
            get { return NodeType == TreeNodeType.TnBOOL && (bool)_value; }
        }

        public int IntValue
        {
            get
            {
                switch (NodeType)
                {
                    case TreeNodeType.TnINT:
                        return (int)_value;
                    case TreeNodeType.TnDOUBLE:
                    case TreeNodeType.TnSTRING:
                        // Goes through DoubleValue and truncates toward zero: "3.9" gives 3, -2.5
                        // gives -2, and unparseable text gives 0.
                        return (int)DoubleValue;
                    default:
                        return 0;
                }
            }
        }

        public double DoubleValue
        {
            get
            {
                double value;
                switch (NodeType)
                {
                    case TreeNodeType.TnINT:
                        return (int)_value;
                    case TreeNodeType.TnDOUBLE:
                        return (double)_value;
                    case TreeNodeType.TnSTRING:
                        // The invariant culture makes "1.5" parse the same under any locale; text
                        // that does not parse gives 0.
                        return double.TryParse((string)_value, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
                    default:
                        return 0;
                }
            }
        }

        public string StringValue
        {
            get
            {
                switch (NodeType)
                {
                    case TreeNodeType.TnSTRING:
                        return (string)_value;
                    case TreeNodeType.TnINT:
                    case TreeNodeType.TnDOUBLE:
                        // Invariant formatting keeps a dot as the decimal separator, e.g. 2.5
                        // gives "2.5".
                        return Convert.ToString(_value, CultureInfo.InvariantCulture);
                    case TreeNodeType.TnBOOL:
                        // Lower case, matching JSON, where bool.ToString would give "True".
                        return (bool)_value ? "true" : "false";
                    default:
                        return null;
                }
            }
        }

        public List<TreeNode> ListValue
        {
            // The as-cast gives null for any node that does not hold a list.
            get { return _value as List<TreeNode>; }
        }

        public Dictionary<string, TreeNode> DictionaryValue
        {
            get { return _value as Dictionary<string, TreeNode>; }
        }

        public override string ToString()
        {
            var text = new StringBuilder();
            Write(text, this);
            return text.ToString();
        }

        private static void Write(StringBuilder text, TreeNode node)
        {
            // A null child and a TnNULL node both print as null.
            if (node == null || node.NodeType == TreeNodeType.TnNULL)
            {
                text.Append("null");
            }
            else if (node.NodeType == TreeNodeType.TnSTRING)
            {
                text.Append('"').Append(node.StringValue).Append('"');
            }
            else if (node.ListValue != null)
            {
                text.Append('[');
                for (int i = 0; i < node.ListValue.Count; i++)
                {
                    // The separator goes before every element but the first, e.g. [1, 2].
                    text.Append(i > 0 ? ", " : string.Empty);
                    Write(text, node.ListValue[i]);
                }
                text.Append(']');
            }
            else if (node.DictionaryValue != null)
            {
                text.Append('{');
                string separator = string.Empty;
                foreach (KeyValuePair<string, TreeNode> pair in node.DictionaryValue)
                {
                    text.Append(separator).Append('"').Append(pair.Key).Append("\": ");
                    Write(text, pair.Value);
                    separator = ", ";
                }
                text.Append('}');
            }
            else
            {
                // Bools, ints and doubles print through StringValue, so true prints as true and
                // 2.5 as 2.5.
                text.Append(node.StringValue);
            }
        }
    }
}
