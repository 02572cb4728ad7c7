/*
 * Fills ItemClasses objects with an id and a title from either a LuasrvModel<TreeNode, int> or a
 * TreeNode. Deserialize creates a new object and Update casts the given one. Both call the
 * UpdateInternal overload for that input shape, so either path sets the same two fields.
 */
using UnityEngine;

using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ItemClassesSerializer : ValueObjectSerializer
    {
        public ItemClassesSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            ItemClasses result = new ItemClasses();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            ItemClasses result = (ItemClasses)obj;
            UpdateInternal(result, model);
        }
    
        private void UpdateInternal(ItemClasses result, LuasrvModel<TreeNode, int> model)
        {
		
		    result.id              = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		    result.title           = ElmenexHelpers.GetContainer(model["title"]).StringValue;
        }
        public override object Deserialize(TreeNode model)
        {
            ItemClasses result = new ItemClasses();
            UpdateInternal(result, model);
            return result;
        }
        /// <summary>
        /// obj must be an ItemClasses, or the cast throws InvalidCastException.
        /// </summary>
        public override void Update(object obj, TreeNode model)
        {
            ItemClasses result = (ItemClasses)obj;
            UpdateInternal(result, model);
        }
    
        private void UpdateInternal(ItemClasses result, TreeNode model)
        {
            // Missing keys fall back to the passed defaults, which are 0 for id and null for
            // title.
            result.id              = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title           = ElmenexHelpers.ExtractString(model, "title", null);
        }
    }
}
