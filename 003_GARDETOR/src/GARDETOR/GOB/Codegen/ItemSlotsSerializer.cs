/*
 * Builds and refreshes ItemSlots objects from either a LuasrvModel wrapper or a
 * stream-serialization TreeNode. Deserialize creates a new instance and Update casts an existing
 * one. Both delegate to the UpdateInternal overload for that model type, which assigns all eight
 * scalar fields from keys of the same name. There is no collection or asset publishing, so every
 * update is a flat overwrite.
 */
using System;
using StreamSerializationTreeNode = PrideRen.StreamSerialization.TreeNodeContainer.TreeNode;
using LuasrvTreeNode = PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32>;

namespace GARDETOR.GOB.Codegen
{
	public sealed class ItemSlotsSerializer : ValueObjectSerializer
	{
		
		
public ItemSlotsSerializer()
		{
		}

public override object Deserialize(LuasrvTreeNode model)
		{
			ItemSlots result = new ItemSlots();

			UpdateInternal(result, model);
			return result;
		}

/// <summary>
/// The cast throws InvalidCastException if obj is not an ItemSlots, before any field changes.
/// </summary>
public override void Update(object obj, LuasrvTreeNode model)
		{
			ItemSlots result = (ItemSlots) obj;

			UpdateInternal(result, model);
		}

/// <summary>
/// No fallback values are given on this path, so what a missing key produces depends entirely on
/// GetContainer and the container's typed accessors.
/// </summary>
private void UpdateInternal(ItemSlots result, LuasrvTreeNode model)
		{
			result.title = ElmenexHelpers.GetContainer(model[("title")]).StringValue;
			result.code = ElmenexHelpers.GetContainer(model[("code")]).IntValue;
			result.uniqueCacheId = ElmenexHelpers.GetContainer(model[("uniqueCacheId")]).IntValue;
			result.rotationOrder = ElmenexHelpers.GetContainer(model[("rotationOrder")]).IntValue;
			result.hideInUI = ElmenexHelpers.GetContainer(model[("hideInUI")]).BoolValue;
			result.defaultTplId = ElmenexHelpers.GetContainer(model[("defaultTplId")]).IntValue;
			result.visualKindLink = ElmenexHelpers.GetContainer(model[("visualKindLink")]).IntValue;
			result.changePriority = ElmenexHelpers.GetContainer(model[("changePriority")]).IntValue;
		}
        public override object Deserialize(StreamSerializationTreeNode model)
        {
            ItemSlots result = new ItemSlots();

            UpdateInternal(result, model);
            return result;
        }

        public override void Update(object obj, StreamSerializationTreeNode model)
        {
            ItemSlots result = (ItemSlots) obj;

            UpdateInternal(result, model);
        }

        /// <summary>
        /// Each Extract call gets an explicit fallback argument: null for title, false for
        /// hideInUI, and 0 for the six integer fields.
        /// </summary>
        private void UpdateInternal(ItemSlots result, StreamSerializationTreeNode model)
        {
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.code = ElmenexHelpers.ExtractInt(model, "code", 0);
			result.uniqueCacheId = ElmenexHelpers.ExtractInt(model, "uniqueCacheId", 0);
			result.rotationOrder = ElmenexHelpers.ExtractInt(model, "rotationOrder", 0);
			result.hideInUI = ElmenexHelpers.ExtractBool(model, "hideInUI", false);
			result.defaultTplId = ElmenexHelpers.ExtractInt(model, "defaultTplId", 0);
			result.visualKindLink = ElmenexHelpers.ExtractInt(model, "visualKindLink", 0);
			result.changePriority = ElmenexHelpers.ExtractInt(model, "changePriority", 0);
		}
    }
}
