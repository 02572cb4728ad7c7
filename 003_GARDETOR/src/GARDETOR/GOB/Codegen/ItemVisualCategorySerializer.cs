/*
 * Copies five ItemVisualCategory fields (id, title, order, pictureAsset and code) out of either a
 * LuasrvModel<TreeNode, int> or a TreeNode. Deserialize builds a new instance and Update casts the
 * caller's instance. Each then passes its target to the private UpdateInternal overload for that
 * input form, so each form's field mapping lives in one place. The TreeNode overload falls back to
 * 0 for integers and null for strings.
 */
using UnityEngine;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;
using GARDETOR.GOB.JsTree;
using PrideRen;

namespace GARDETOR.GOB.Codegen{
	public sealed class ItemVisualCategorySerializer: ValueObjectSerializer {

		public ItemVisualCategorySerializer() {
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model) {
			ItemVisualCategory result = new ItemVisualCategory();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			// A non-ItemVisualCategory obj makes this cast throw InvalidCastException. A null obj
			// passes the cast and then fails on the first assignment in UpdateInternal.
			ItemVisualCategory result = (ItemVisualCategory) obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ItemVisualCategory result, LuasrvModel<TreeNode, int> model) {
{			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).IntValue;
}		}

		public override object Deserialize(TreeNode model) {
			ItemVisualCategory result = new ItemVisualCategory();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model) {
			ItemVisualCategory result = (ItemVisualCategory) obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ItemVisualCategory result, TreeNode model) {
{			result.id = ElmenexHelpers.ExtractInt(model, "id", default(int));
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.order = ElmenexHelpers.ExtractInt(model, "order", default(int));
			result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset", null);
			result.code = ElmenexHelpers.ExtractInt(model, "code", default(int));
}		}

	}

}
