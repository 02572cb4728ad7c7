/*
 * Fills a UserRatingsData object with four scalar fields: id, chunk, value and eventStarted. It
 * handles either a LuasrvModel tree or a TreeNode. Deserialize creates a new object and Update
 * casts an existing one, and both then run the matching UpdateInternal. That method overwrites all
 * four fields on every call and involves no collections or nested objects.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class UserRatingsDataSerializer : ValueObjectSerializer
	{
		public UserRatingsDataSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new UserRatingsData();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// A wrongly typed obj throws InvalidCastException here, before any field is touched.
			var result = (UserRatingsData)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsData result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.chunk = ElmenexHelpers.GetContainer(model["chunk"]).StringValue;
			result.value = ElmenexHelpers.GetContainer(model["value"]).IntValue;
			result.eventStarted = ElmenexHelpers.GetContainer(model["eventStarted"]).DoubleValue;
		}

		//TreeNode overriden methods
		public override object Deserialize (TreeNode model)
		{
			var result = new UserRatingsData();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update (object obj, TreeNode model)
		{
			var result = (UserRatingsData)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsData result, TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
			result.chunk = model.ExtractString("chunk", null);
			result.value = model.ExtractInt("value", 0);
			// eventStarted is read as a double, while id and value are ints.
			result.eventStarted = model.ExtractDouble("eventStarted", 0);
		}
	}
}
