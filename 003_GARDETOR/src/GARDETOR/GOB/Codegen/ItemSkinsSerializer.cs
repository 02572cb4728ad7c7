/*
 * Builds and refreshes ItemSkins objects from either a LuasrvModel wrapper or a
 * stream-serialization TreeNode. For each input form, Deserialize creates a new instance and
 * Update casts an existing one. Both then call the matching UpdateInternal overload, which
 * overwrites every field from the key of the same name. The slots list is reused and cleared
 * rather than appended to, so repeated updates replace its contents. Asset names are passed to
 * PublishAssetName only on the stream path.
 */
using System;
using System.Collections.Generic;
using StreamSerializationTreeNode = PrideRen.StreamSerialization.TreeNodeContainer.TreeNode;
using LuasrvTreeNode = PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32>;

namespace GARDETOR.GOB.Codegen
{
	public sealed class ItemSkinsSerializer : ValueObjectSerializer
	{
		
		
public ItemSkinsSerializer()
		{
		}

public override object Deserialize(LuasrvTreeNode model)
		{
			ItemSkins result = new ItemSkins();

			UpdateInternal(result, model);
			return result;
		}

/// <summary>
/// The direct cast means passing anything other than an ItemSkins throws InvalidCastException
/// before any field is touched.
/// </summary>
public override void Update(object obj, LuasrvTreeNode model)
		{
			ItemSkins result = (ItemSkins) obj;

			UpdateInternal(result, model);
		}

/// <summary>
/// Each scalar field is read through GetContainer on the keyed child, and the slots list is rebuilt
/// between the scalar reads.
/// </summary>
private void UpdateInternal(ItemSkins result, LuasrvTreeNode model)
		{
			result.id = ElmenexHelpers.GetContainer(model[("id")]).IntValue;
			result.order = ElmenexHelpers.GetContainer(model[("order")]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model[("title")]).StringValue;
			result.assetName = ElmenexHelpers.GetContainer(model[("assetName")]).StringValue;
			result.iconAssetName = ElmenexHelpers.GetContainer(model[("iconAssetName")]).StringValue;
			
			// Keeping the existing list object means any holder of it sees the new contents, and
			// clearing first stops old slots from surviving an update.
			if (result.slots != null)
			{
				result.slots.Clear();
			}
			else
			{
				result.slots = new List<int>();
			}
			if (model[("slots")] != null)
			{
				// Children form a chain walked through Childs and Next, and null or
				// IsEmptyOrDefault nodes are skipped, so children 3, empty, 5 give slots [3, 5].
				for (var childNode = model[("slots")].Childs; childNode != null; childNode = childNode.Next)
				{ 
					LuasrvTreeNode node = childNode.model; 
					if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node))
					{
						result.slots.Add(node.Container.IntValue);
					}
				} 
			}
			
			result.quality = ElmenexHelpers.GetContainer(model[("quality")]).IntValue;
			result.description = ElmenexHelpers.GetContainer(model[("description")]).StringValue;
			result.skinItemUse = ElmenexHelpers.GetContainer(model[("skinItemUse")]).IntValue;
			result.skinItemPart = ElmenexHelpers.GetContainer(model[("skinItemPart")]).IntValue;
			result.hideFromArsenal = ElmenexHelpers.GetContainer(model[("hideFromArsenal")]).BoolValue;
		}
        public override object Deserialize(StreamSerializationTreeNode model)
        {
            ItemSkins result = new ItemSkins();

            UpdateInternal(result, model);
            return result;
        }

        public override void Update(object obj, StreamSerializationTreeNode model)
        {
            ItemSkins result = (ItemSkins) obj;

            UpdateInternal(result, model);
        }

        private void UpdateInternal(ItemSkins result, StreamSerializationTreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.assetName = ElmenexHelpers.ExtractString(model, "assetName", null);
			// Each asset name is handed to PublishAssetName as soon as it is read, whatever value
			// the extraction returned.
			PublishAssetName(result.assetName);
			result.iconAssetName = ElmenexHelpers.ExtractString(model, "iconAssetName", null);
			PublishAssetName(result.iconAssetName);
			if (result.slots != null)
			{
				result.slots.Clear();
			}
			else
			{
				result.slots = new List<int>();
			}

			StreamSerializationTreeNode slots_node = ElmenexHelpers.ExtractNode(model, "slots", null);
			if (slots_node != null)
			{
				// A list node is copied in index order. Otherwise the node is read as a
				// dictionary, and only its values are added, in enumeration order, with the keys
				// ignored.
				var value = slots_node.ListValue;
				if (value != null)
				{
					for (var i = 0; i < value.Count; i++)
						result.slots.Add(value[i].IntValue);
				}
				else
				{
					var dict_value = slots_node.DictionaryValue;
					foreach (KeyValuePair<string, StreamSerializationTreeNode> dict_node in dict_value)
						result.slots.Add(dict_node.Value.IntValue);
				}
			}
			result.quality = ElmenexHelpers.ExtractInt(model, "quality", 0);
			result.description = ElmenexHelpers.ExtractString(model, "description", null);
			result.skinItemUse = ElmenexHelpers.ExtractInt(model, "skinItemUse", 0);
			result.skinItemPart = ElmenexHelpers.ExtractInt(model, "skinItemPart", 0);
			result.hideFromArsenal = ElmenexHelpers.ExtractBool(model, "hideFromArsenal", false);
		}
    }
}
