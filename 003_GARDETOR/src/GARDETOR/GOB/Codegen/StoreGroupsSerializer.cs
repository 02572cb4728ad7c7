/*
 * Maps a StoreGroups row (id, title, sprite name, order and the cheat and eventGroup flags) from
 * either a LuasrvModel read by string key or a TreeNode read through ElmenexHelpers. Deserialize
 * creates the object and Update overwrites a given one; both delegate to the UpdateInternal for
 * their input form. That method assigns every field, so no value from an earlier load survives an
 * Update.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class StoreGroupsSerializer : ValueObjectSerializer
	{
		public StoreGroupsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			StoreGroups result = new StoreGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a StoreGroups.
			StoreGroups result = (StoreGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(StoreGroups result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title =  ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.spriteName =  ElmenexHelpers.GetContainer(model["spriteName"]).StringValue;
			result.order =  ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.cheat =  ElmenexHelpers.GetContainer(model["cheat"]).BoolValue;
			result.eventGroup =  ElmenexHelpers.GetContainer(model["eventGroup"]).BoolValue;
		}

		public override object Deserialize(TreeNode model)
		{
			StoreGroups result = new StoreGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			StoreGroups result = (StoreGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(StoreGroups result, TreeNode model)
		{
			// Missing keys fall back to 0, null and false, so an absent cheat or eventGroup reads
			// as false. Unlike slotBg and smallIcon in the spinner serializers, spriteName is not
			// passed to PublishAssetName.
			result.id =  ElmenexHelpers.ExtractInt(model,"id", 0);
			result.title =  ElmenexHelpers.ExtractString(model,"title", default(string));
			result.spriteName =  ElmenexHelpers.ExtractString(model,"spriteName", default(string));
			result.order =  ElmenexHelpers.ExtractInt(model,"order", 0);
			result.cheat =  ElmenexHelpers.ExtractBool(model,"cheat", false);
			result.eventGroup =  ElmenexHelpers.ExtractBool(model,"eventGroup", false);
		}
	}
}
