/*
 * Fills a TaskGroups record's id, title and offerReward string from either a LuasrvModel read by
 * key or a TreeNode read through ElmenexHelpers. On the TreeNode path an absent id gives 0 and
 * absent strings give null. Deserialize builds a new object and Update refills one passed in, both
 * delegating to the UpdateInternal for their input form.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class TaskGroupsSerializer : ValueObjectSerializer
	{
		public TaskGroupsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			TaskGroups result = new TaskGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException if obj is not a TaskGroups. Every field is then
			// overwritten, so an Update keeps no value from before.
			TaskGroups result = (TaskGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(TaskGroups result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title =  ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.offerReward =  ElmenexHelpers.GetContainer(model["offerReward"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			TaskGroups result = new TaskGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			TaskGroups result = (TaskGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(TaskGroups result, TreeNode model)
		{
			result.id =  ElmenexHelpers.ExtractInt(model,"id", 0);
			result.title =  ElmenexHelpers.ExtractString(model,"title", default(string));
			result.offerReward =  ElmenexHelpers.ExtractString(model,"offerReward", default(string));
		}
	}
}
