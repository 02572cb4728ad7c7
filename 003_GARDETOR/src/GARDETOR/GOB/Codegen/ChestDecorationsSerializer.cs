/*
 * Fills a ChestDecorations from either a LuasrvModel tree or a TreeNode, copying itemId and
 * rebuilding contentDropInfo, a map from integer keys to strings. Deserialize makes a fresh object
 * and Update reuses the caller's, and both route to the private UpdateInternal for that shape.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.Formats.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ChestDecorationsSerializer : ValueObjectSerializer
    {
        public ChestDecorationsSerializer() : base()
        {

        }

        public override System.Object Deserialize(LuasrvModel<TreeNode, Int32> model)
        {
            ChestDecorations result = new ChestDecorations();
            UpdateInternal(result, model);
            return result;
        }

        /// <summary>
        /// Throws InvalidCastException if the object is not a ChestDecorations.
        /// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, Int32> model)
        {
            ChestDecorations result = (ChestDecorations)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ChestDecorations result, LuasrvModel<TreeNode, Int32> model)
        {
            
            result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;

            // An existing dictionary is cleared in place, so references to it stay valid, and
            // input with no contentDropInfo leaves it empty rather than null.
            if(result.contentDropInfo != null)
            {
                result.contentDropInfo.Clear();
            }
            else
            {
                result.contentDropInfo = new Dictionary<Int32, String>();
            }

            if(model["contentDropInfo"] != null)
            {
                // Walks the children as a linked list through Next until it reaches null.
                ChildNode<TreeNode, Int32> node = model["contentDropInfo"].Childs;
                while(node != null)
                {
                    LuasrvModel<TreeNode, Int32> container = node.model;
                    if(container != null && !ElmenexHelpers.IsEmptyOrDefault(container))
                    {
                        // Children that are null or that IsEmptyOrDefault flags are skipped. Text
                        // keys are parsed, so "7" becomes entry 7, and a non-numeric key makes
                        // Int32.Parse throw FormatException. The indexer lets a repeated key
                        // overwrite the earlier value.
                        result.contentDropInfo[Int32.Parse(container.Key)] = container.Container.StringValue;
                    }
                    node = node.Next;
                }
            }
            
        }

        public override System.Object Deserialize(TreeNode model)
        {
            ChestDecorations result = new ChestDecorations();
            UpdateInternal(result, model);
            return result;
        }

        public override void Update(System.Object obj, TreeNode model)
        {
            ChestDecorations result = (ChestDecorations)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ChestDecorations result, TreeNode model)
        {
            result.itemId = ElmenexHelpers.ExtractInt(model, "itemId", default(Int32));

            if(result.contentDropInfo != null)
            {
                result.contentDropInfo.Clear();
            }
            else
            {
                result.contentDropInfo = new Dictionary<Int32, String>();
            }
            
            TreeNode childNode = ElmenexHelpers.ExtractNode(model, "contentDropInfo", null);
            if(childNode != null)
            {
                // Dictionary-shaped nodes keep their parsed string keys. Add throws
                // ArgumentException if two keys parse to one number, such as "7" and "07".
                Dictionary<String, TreeNode> children_contentDropInfo = childNode.DictionaryValue;
                if(children_contentDropInfo != null)
                {
                    foreach(KeyValuePair<String, TreeNode> value in children_contentDropInfo)
                    {
                        result.contentDropInfo.Add(Int32.Parse(value.Key), value.Value.StringValue);
                    }
                }
                else
                {
                    // List-shaped nodes use each item's position as its key, so ["a","b"] becomes
                    // {0:"a", 1:"b"}.
                    List<TreeNode> children_list_contentDropInfo = childNode.ListValue;
                    for (Int32 iter_key = 0, iter_ct = children_list_contentDropInfo.Count; iter_key < iter_ct; iter_key++)
                    {
                        result.contentDropInfo.Add(iter_key, children_list_contentDropInfo[iter_key].StringValue);
                    }
                }
            }
            
        }
    }
}
