/*
 * Fills ItemKinds objects from a LuasrvModel<TreeNode, int> or a TreeNode, setting string and
 * integer scalars, two display flags and an interfaceSkills map from string to int. Deserialize
 * creates the object and Update casts an existing one. Both delegate to the UpdateInternal
 * overload for the input shape, and the two overloads set the same fields. The map is cleared and
 * refilled in place, so its instance survives repeated Update calls.
 */
using UnityEngine;
using System.Collections.Generic;

using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ItemKindsSerializer : ValueObjectSerializer
    {
        public ItemKindsSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            ItemKinds result = new ItemKinds();
            UpdateInternal(result, model);
            return result;
        }
        /// <summary>
        /// The cast throws InvalidCastException when obj is not an ItemKinds.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            ItemKinds result = (ItemKinds)obj;
            UpdateInternal(result, model);
        }
    
        private void UpdateInternal(ItemKinds result, LuasrvModel<TreeNode, int> model)
        {
		
		    result.id              = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		    result.title           = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		    result.label           = ElmenexHelpers.GetContainer(model["label"]).StringValue;
            
		    // On a fresh object the map is created; otherwise its previous entries are removed
		    // before reading.
		    if(result.interfaceSkills != null) { result.interfaceSkills.Clear(); }
		    else { result.interfaceSkills = new Dictionary<string, int>(); }
		    if (model["interfaceSkills"] != null)
		    {
		        // Each child's Key becomes the map key and its container's IntValue becomes the
		        // value. Null children and those IsEmptyOrDefault accepts are skipped, and a
		        // repeated key keeps the last value.
		        for (ChildNode<TreeNode, int> child = model["interfaceSkills"].Childs; child != null; child = child.Next)
		        {
		            LuasrvModel<TreeNode, int> value = child.model;
		            if (value != null && !ElmenexHelpers.IsEmptyOrDefault(value))
                        result.interfaceSkills[value.Key] = value.Container.IntValue;
		        }
		    }
		    result.visualKindId    = ElmenexHelpers.GetContainer(model["visualKindId"]).IntValue;
		    result.categoryName    = ElmenexHelpers.GetContainer(model["categoryName"]).StringValue;
		    result.showCategory    = ElmenexHelpers.GetContainer(model["showCategory"]).BoolValue;
		    result.showQuality     = ElmenexHelpers.GetContainer(model["showQuality"]).BoolValue;
		    result.storeTitle      = ElmenexHelpers.GetContainer(model["storeTitle"]).StringValue;
        }
        public override object Deserialize(TreeNode model)
        {
            ItemKinds result = new ItemKinds();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, TreeNode model)
        {
            ItemKinds result = (ItemKinds)obj;
            UpdateInternal(result, model);
        }
    
        /// <summary>
        /// Each Extract call names the key and the fallback used when that key is absent: 0, null
        /// or false.
        /// </summary>
        private void UpdateInternal(ItemKinds result, TreeNode model)
        {
            result.id              = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title           = ElmenexHelpers.ExtractString(model, "title", null);
            result.label           = ElmenexHelpers.ExtractString(model, "label", null);
		   
		    if(result.interfaceSkills != null) { result.interfaceSkills.Clear(); }
		    else { result.interfaceSkills = new Dictionary<string, int>(); }
		    TreeNode node_interfaceSkills = ElmenexHelpers.ExtractNode(model, "interfaceSkills", null);
		    if(node_interfaceSkills != null)
		    {
                // A map-shaped node is copied entry by entry, and Add throws ArgumentException on
                // a key that is already present.
                Dictionary<string, TreeNode> dict_interfaceSkills = node_interfaceSkills.DictionaryValue;
                if (dict_interfaceSkills != null)
                {
                    foreach (KeyValuePair<string, TreeNode> pair in dict_interfaceSkills)
                    {
                        result.interfaceSkills.Add(pair.Key, pair.Value.IntValue);
                    }
                }
                else
                {
                    // If DictionaryValue is null, the node is read as a list with indexes as keys:
                    // [4, 7] gives {"0": 4, "1": 7}.
                    List<TreeNode> array_interfaceSkills = node_interfaceSkills.ListValue;
                    for (int i = 0; i < array_interfaceSkills.Count; ++i)
                    {
                        result.interfaceSkills.Add(i.ToString(), array_interfaceSkills[i].IntValue);
                    }
                }
            }
            result.visualKindId    = ElmenexHelpers.ExtractInt(model, "visualKindId", 0);
            result.categoryName    = ElmenexHelpers.ExtractString(model, "categoryName", null);
            // showCategory and showQuality default to false when their keys are missing.
            result.showCategory    = ElmenexHelpers.ExtractBool(model, "showCategory", false);
            result.showQuality     = ElmenexHelpers.ExtractBool(model, "showQuality", false);
            result.storeTitle      = ElmenexHelpers.ExtractString(model, "storeTitle", null);
        }
    }
}
