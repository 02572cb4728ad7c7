/*
 * Fills a SpinnerItems record (ids, title, amount, order, item attribute string, slot background
 * name and isParts flag) from either a LuasrvModel read by key or a TreeNode read through
 * ElmenexHelpers with explicit defaults. Deserialize constructs a new instance and Update reuses
 * one, both delegating to the UpdateInternal for their input form. Only the TreeNode path hands
 * the slot background name to ValueObjectSerializer.PublishAssetName, so loading through the
 * LuasrvModel form sets slotBg without publishing it.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class SpinnerItemsSerializer : ValueObjectSerializer
	{
		public SpinnerItemsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			SpinnerItems result = new SpinnerItems();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a SpinnerItems.
			SpinnerItems result = (SpinnerItems)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(SpinnerItems result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title =  ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.amount =  ElmenexHelpers.GetContainer(model["amount"]).IntValue;
			result.spinnerId =  ElmenexHelpers.GetContainer(model["spinnerId"]).IntValue;
			result.itemId =  ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
			result.itemAttrs =  ElmenexHelpers.GetContainer(model["itemAttrs"]).StringValue;
			result.order =  ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.slotBg =  ElmenexHelpers.GetContainer(model["slotBg"]).StringValue;
			result.isParts =  ElmenexHelpers.GetContainer(model["isParts"]).BoolValue;
		}

		public override object Deserialize(TreeNode model)
		{
			SpinnerItems result = new SpinnerItems();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			SpinnerItems result = (SpinnerItems)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(SpinnerItems result, TreeNode model)
		{
			result.id =  ElmenexHelpers.ExtractInt(model,"id", 0);
			result.title =  ElmenexHelpers.ExtractString(model,"title", default(string));
			result.amount =  ElmenexHelpers.ExtractInt(model,"amount", 0);
			result.spinnerId =  ElmenexHelpers.ExtractInt(model,"spinnerId", 0);
			result.itemId =  ElmenexHelpers.ExtractInt(model,"itemId", 0);
			result.itemAttrs =  ElmenexHelpers.ExtractString(model,"itemAttrs", default(string));
			result.order =  ElmenexHelpers.ExtractInt(model,"order", 0);
			result.slotBg =  ElmenexHelpers.ExtractString(model,"slotBg", default(string));
			// Runs right after slotBg is assigned, so it receives the value just extracted,
			// default included. The LuasrvModel overload has no matching call.
			ValueObjectSerializer.PublishAssetName(result.slotBg);
			result.isParts =  ElmenexHelpers.ExtractBool(model,"isParts", false);
		}
	}
}
