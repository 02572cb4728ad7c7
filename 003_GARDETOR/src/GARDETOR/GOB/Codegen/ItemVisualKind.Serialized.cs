#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class ItemVisualKindSerializer : ValueObjectSerializer
	{
		public ItemVisualKindSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			ItemVisualKind result = new ItemVisualKind();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			ItemVisualKind obj_genericType = (ItemVisualKind)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(ItemVisualKind result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.categoryId = ElmenexHelpers.GetContainer(model["categoryId"]).IntValue;
			result.notOwnedText = ElmenexHelpers.GetContainer(model["notOwnedText"]).StringValue;
			result.realCode = ElmenexHelpers.GetContainer(model["realCode"]).IntValue;
		}

		public override object Deserialize(TreeNode model)
		{
			ItemVisualKind result = new ItemVisualKind();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			ItemVisualKind obj_genericType = (ItemVisualKind)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(ItemVisualKind result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.title = ElmenexHelpers.ExtractString(model, "title");
			result.order = ElmenexHelpers.ExtractInt(model, "order");
			result.categoryId = ElmenexHelpers.ExtractInt(model, "categoryId");
			result.notOwnedText = ElmenexHelpers.ExtractString(model, "notOwnedText");
			result.realCode = ElmenexHelpers.ExtractInt(model, "realCode");
		}
	}
}
