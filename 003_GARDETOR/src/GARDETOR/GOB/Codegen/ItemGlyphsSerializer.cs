/*
 * Builds and refreshes ItemGlyphs objects from two serialized forms, a LuasrvModel indexed by
 * field name and a plain TreeNode. Each Deserialize creates a fresh ItemGlyphs and each Update
 * overwrites an existing one, and both hand off to the matching UpdateInternal overload, so the
 * reading of id, itemId and charCode sits in one place per model form.
 */
using System;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ItemGlyphsSerializer:ValueObjectSerializer
    {
        public ItemGlyphsSerializer()
        { 
        }

        public override Object Deserialize(LuasrvModel<TreeNode,int> model)
        {
            ItemGlyphs result = new ItemGlyphs();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, LuasrvModel<TreeNode,int> model)
        {
            // The cast throws InvalidCastException if obj is not an ItemGlyphs. Fields are
            // overwritten in place, so any caller that holds the instance sees the new values.
            ItemGlyphs result = (ItemGlyphs)obj;
            UpdateInternal(result, model);
        }
        private void UpdateInternal(ItemGlyphs result, LuasrvModel<TreeNode,int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
            result.charCode = ElmenexHelpers.GetContainer(model["charCode"]).IntValue;
        }

        public override Object Deserialize(TreeNode model)
        {
            ItemGlyphs result = new ItemGlyphs();
            UpdateInternal(result, model);
            return result;
        }        
        public override void Update(object obj, TreeNode model)
        {
            ItemGlyphs result = (ItemGlyphs)obj;
            UpdateInternal(result, model);
        }
        private void UpdateInternal(ItemGlyphs result, TreeNode model)
        {
            // This overload reads each field with ExtractInt, while the LuasrvModel overload reads
            // IntValue from a container.
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.itemId = ElmenexHelpers.ExtractInt(model, "itemId", 0);
            result.charCode = ElmenexHelpers.ExtractInt(model, "charCode", 0);
        }
    }
}
