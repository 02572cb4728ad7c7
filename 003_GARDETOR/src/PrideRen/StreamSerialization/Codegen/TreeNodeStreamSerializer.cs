/*
 * Write sends each node through Commons' Put helpers and hands them itself as the per-element
 * callback, so lists and dictionaries of nodes recurse back into Write. Read goes the other way:
 * it maps the plain values the parser yields into nodes. Int and double stay separate kinds, a
 * List<object> becomes a list node, and any other non-null value is cast to Dictionary<string,
 * object>. Because both directions work on whole values, the field-by-field callbacks do all their
 * work in a single call.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace PrideRen.StreamSerialization.Codegen
{
    /// <summary>
    /// Turns any stream value into a TreeNode and back. Trees hold trees, so this one works
    /// recursively instead of through a per-type buffer.
    /// </summary>
    public class TreeNodeStreamSerializer : IStreamSerializer
    {
        private static readonly Type _targetType = typeof(TreeNode);

        public Type GetTargetType()
        {
            return _targetType;
        }

        public void Serialize(IStreamComposer streamComposer, object serializable)
        {
            // The runtime type must be exactly TreeNode, so a subclass is rejected; null gets
            // through and is written as null.
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Serialize: " + serializable.GetType());
            }
            Write(streamComposer, (TreeNode)serializable);
        }

        /// <summary>
        /// Writes the whole node in one call.
        /// </summary>
        public SerializationState SerializationCallback(IStreamComposer streamComposer, ref object serializable)
        {
            Write(streamComposer, (TreeNode)serializable);
            // Returning End stops Commons.SerializeObject's callback loop after this single call.
            return SerializationState.End;
        }

        public object Deserialize(IStreamParser streamParser)
        {
            // Reading Current makes the parser read its value if it has not done so already.
            return Read(streamParser.Current);
        }

        /// <summary>
        /// A tree has no fields to fill in place, so the node is replaced by the one read.
        /// </summary>
        public void Update(IStreamParser streamParser, ref object serializable)
        {
            if (serializable != null && _targetType != serializable.GetType())
            {
                throw new Exception("Wrong type for Update: " + serializable.GetType());
            }
            serializable = Read(streamParser.Current);
        }

        public void DesrializationCallback(IStreamParser streamParser, ref object context)
        {
            context = Read(streamParser.Current);
        }

        private static void Write(IStreamComposer streamComposer, TreeNode node)
        {
            // A null node takes the default branch and is written as null through the string
            // overload.
            switch (node == null ? TreeNodeType.TnNULL : node.NodeType)
            {
                case TreeNodeType.TnBOOL:
                    Commons.PutValue(streamComposer, node.BoolValue);
                    break;
                case TreeNodeType.TnINT:
                    Commons.PutValue(streamComposer, node.IntValue);
                    break;
                case TreeNodeType.TnDOUBLE:
                    Commons.PutValue(streamComposer, node.DoubleValue);
                    break;
                case TreeNodeType.TnLIST:
                    // Write is passed as the element writer, so nested lists and dictionaries go
                    // through this same switch.
                    Commons.PutList<TreeNode>(streamComposer, node.ListValue, Write);
                    break;
                case TreeNodeType.TnDICTIONARY:
                    Commons.PutDictionary<string, TreeNode>(streamComposer, node.DictionaryValue, Write);
                    break;
                // TnNULL, strings and any other node type are written from StringValue.
                default:
                    Commons.PutValue(streamComposer, node == null ? null : node.StringValue);
                    break;
            }
        }

        private static TreeNode Read(object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case bool flag:
                    return new TreeNode(flag);
                case int number:
                    return new TreeNode(number);
                case double number:
                    return new TreeNode(number);
                case string text:
                    return new TreeNode(text);
                case List<object> list:
                    // Each element goes through Read, so nested lists and maps become nested
                    // nodes.
                    return new TreeNode(list.ConvertAll(Read));
                default:
                    var nodes = new Dictionary<string, TreeNode>();
                    // Any value that matches none of the cases above and is not a
                    // Dictionary<string, object> throws InvalidCastException here.
                    foreach (KeyValuePair<string, object> entry in (Dictionary<string, object>)value)
                    {
                        nodes[entry.Key] = Read(entry.Value);
                    }
                    return new TreeNode(nodes);
            }
        }
    }
}
