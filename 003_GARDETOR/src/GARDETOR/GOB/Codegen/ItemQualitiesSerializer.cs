/*
 * Fills ItemQualities objects, which hold only integer and string scalars, from either a
 * LuasrvModel<TreeNode, int> or a TreeNode. Deserialize builds a new object and Update casts a
 * given one. Both call the UpdateInternal overload for that input shape, and the two overloads set
 * the same nine fields in the same order.
 */
using UnityEngine;

using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ItemQualitiesSerializer : ValueObjectSerializer
    {
        public ItemQualitiesSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            ItemQualities result = new ItemQualities();
            UpdateInternal(result, model);
            return result;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            ItemQualities result = (ItemQualities)obj;
            UpdateInternal(result, model);
        }
    
        /// <summary>
        /// Each field is read from the model child with the matching name through GetContainer,
        /// taking IntValue or StringValue according to the field's type.
        /// </summary>
        private void UpdateInternal(ItemQualities result, LuasrvModel<TreeNode, int> model)
        {
		
		    result.id              = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		    result.title           = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		    result.code            = ElmenexHelpers.GetContainer(model["code"]).IntValue;
		    result.label           = ElmenexHelpers.GetContainer(model["label"]).StringValue;
		    result.color           = ElmenexHelpers.GetContainer(model["color"]).StringValue;
		    result.colorBg         = ElmenexHelpers.GetContainer(model["colorBg"]).StringValue;
		    result.colorTier       = ElmenexHelpers.GetContainer(model["colorTier"]).StringValue;
		    result.spriteName      = ElmenexHelpers.GetContainer(model["spriteName"]).StringValue;
		    // sort is read as a plain integer; nothing here orders records by it.
		    result.sort            = ElmenexHelpers.GetContainer(model["sort"]).IntValue;
        }
        public override object Deserialize(TreeNode model)
        {
            ItemQualities result = new ItemQualities();
            UpdateInternal(result, model);
            return result;
        }
        /// <summary>
        /// The cast throws InvalidCastException if obj is not an ItemQualities. The object is
        /// updated in place, not replaced.
        /// </summary>
        public override void Update(object obj, TreeNode model)
        {
            ItemQualities result = (ItemQualities)obj;
            UpdateInternal(result, model);
        }
    
        /// <summary>
        /// Absent keys take the fallback passed to each Extract call: 0 for id, code and sort, and
        /// null for every string field.
        /// </summary>
        private void UpdateInternal(ItemQualities result, TreeNode model)
        {
            result.id              = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title           = ElmenexHelpers.ExtractString(model, "title", null);
            result.code            = ElmenexHelpers.ExtractInt(model, "code", 0);
            result.label           = ElmenexHelpers.ExtractString(model, "label", null);
            result.color           = ElmenexHelpers.ExtractString(model, "color", null);
            result.colorBg         = ElmenexHelpers.ExtractString(model, "colorBg", null);
            result.colorTier       = ElmenexHelpers.ExtractString(model, "colorTier", null);
            result.spriteName      = ElmenexHelpers.ExtractString(model, "spriteName", null);
            result.sort            = ElmenexHelpers.ExtractInt(model, "sort", 0);
        }
    }
}
