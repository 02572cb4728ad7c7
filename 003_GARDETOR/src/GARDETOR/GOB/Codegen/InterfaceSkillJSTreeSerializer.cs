/*
 * Fills InterfaceSkillJSTree objects from either of two input shapes, a LuasrvModel<TreeNode, int>
 * or a plain TreeNode. Deserialize builds a fresh object and Update casts an existing one, and
 * both hand off to the UpdateInternal overload for that shape. Each overload copies the scalar
 * fields and rebuilds the rangeLocalization map, which is keyed by float. Only the TreeNode path
 * reads formula, by passing its subtree to GoBJsTree.Get().ParseAsBlindTree. Update reuses the
 * existing dictionary instance, so anything already holding that dictionary sees the new entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;


namespace GARDETOR.GOB.Codegen
{
    public sealed class InterfaceSkillJSTreeSerializer : ValueObjectSerializer
    {
        public InterfaceSkillJSTreeSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            InterfaceSkillJSTree result = new InterfaceSkillJSTree();
            UpdateInternal(result, model);
            return result;
        }
        /// <summary>
        /// The cast throws InvalidCastException if obj is not an InterfaceSkillJSTree. Unlike
        /// Deserialize, this keeps the object's identity, so existing references to it stay valid.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            InterfaceSkillJSTree result = (InterfaceSkillJSTree)obj;
            UpdateInternal(result, model);
        }
    
        private void UpdateInternal(InterfaceSkillJSTree result, LuasrvModel<TreeNode, int> model)
        {
		
		    result.id              = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		    result.title           = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		    result.postfix         = ElmenexHelpers.GetContainer(model["postfix"]).StringValue;
		    result.invertLogic     = ElmenexHelpers.GetContainer(model["invertLogic"]).BoolValue;
		    result.isCompared      = ElmenexHelpers.GetContainer(model["isCompared"]).BoolValue;
            
		    // Clearing rather than replacing keeps the same dictionary instance across Update
		    // calls; a fresh object gets its map created here.
		    if(result.rangeLocalization != null) { result.rangeLocalization.Clear(); }
		    else { result.rangeLocalization = new Dictionary<float, string>(); }
		    if (model["rangeLocalization"] != null)
		    {
		        // Walks the child list through Next. Each child's Key is the range bound as text,
		        // and its container holds the label.
		        for (ChildNode<TreeNode, int> child = model["rangeLocalization"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            // Null children and those IsEmptyOrDefault accepts are skipped. The indexer
		            // lets a later duplicate key overwrite an earlier one. Keys parse with the
		            // invariant culture, so "0.5" becomes 0.5f whatever the device locale, and a
		            // non-numeric key throws FormatException.
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.rangeLocalization[float.Parse(value.Key, CultureInfo.InvariantCulture)] = value.Container.StringValue;
		        }
		    }
		    result.dontShowProgressBar = ElmenexHelpers.GetContainer(model["dontShowProgressBar"]).BoolValue;
        }
        public override object Deserialize(TreeNode model)
        {
            InterfaceSkillJSTree result = new InterfaceSkillJSTree();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, TreeNode model)
        {
            InterfaceSkillJSTree result = (InterfaceSkillJSTree)obj;
            UpdateInternal(result, model);
        }
    
        private void UpdateInternal(InterfaceSkillJSTree result, TreeNode model)
        {
            result.id              = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title           = ElmenexHelpers.ExtractString(model, "title", null);
            // formula is set only on this TreeNode path; the LuasrvModel overload leaves it
            // untouched.
            result.formula         = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "formula", null));
            result.postfix         = ElmenexHelpers.ExtractString(model, "postfix", null);
            result.invertLogic     = ElmenexHelpers.ExtractBool(model, "invertLogic", false);
            result.isCompared      = ElmenexHelpers.ExtractBool(model, "isCompared", false);
		   
		    if(result.rangeLocalization != null) { result.rangeLocalization.Clear(); }
		    else { result.rangeLocalization = new Dictionary<float, string>(); }
		    TreeNode node_rangeLocalization = ElmenexHelpers.ExtractNode(model, "rangeLocalization", null);
		    if(node_rangeLocalization != null)
		    {
                Dictionary<string, TreeNode> dict_rangeLocalization = node_rangeLocalization.DictionaryValue;
                if (dict_rangeLocalization != null)
                {
                    // Add throws ArgumentException when two keys parse to the same float, for
                    // example "1" and "1.0".
                    foreach (KeyValuePair<string, TreeNode> pair in dict_rangeLocalization)
                    {
                        result.rangeLocalization.Add(float.Parse(pair.Key, CultureInfo.InvariantCulture), pair.Value.StringValue);
                    }
                }
                else
                {
                    // When DictionaryValue is null the node is read as a list, and each element's
                    // index becomes its float key: ["low", "high"] gives {0: "low", 1: "high"}.
                    List<TreeNode> array_rangeLocalization = node_rangeLocalization.ListValue;
                    for (int i = 0; i < array_rangeLocalization.Count; ++i)
                    {
                        result.rangeLocalization.Add(i, array_rangeLocalization[i].StringValue);
                    }
                }
            }
		    result.dontShowProgressBar = ElmenexHelpers.ExtractBool(model, "dontShowProgressBar", false);
        }
    }
}
