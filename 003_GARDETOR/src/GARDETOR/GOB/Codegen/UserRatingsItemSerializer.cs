/*
 * Fills a UserRatingsItem from either a LuasrvModel tree or a TreeNode. It sets chunk, value and
 * position, plus a nested ChatDataVO in miniData. If an earlier miniData object exists it is
 * updated in place, so outside references to it stay valid. Otherwise a new one is deserialized,
 * and when the input has no usable miniData the field is set to null.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class UserRatingsItemSerializer : ValueObjectSerializer
	{
		public UserRatingsItemSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new UserRatingsItem();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (UserRatingsItem)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsItem result, LuasrvModel<TreeNode, int> model)
		{
			result.chunk = ElmenexHelpers.GetContainer(model["chunk"]).StringValue;
			var _miniData = model["miniData"];
			// In this path IsEmptyOrDefault decides whether miniData is present, so an empty or
			// default node clears the field to null. The TreeNode overload checks only for null.
			if (!(ElmenexHelpers.IsEmptyOrDefault(_miniData))) {
				if (result.miniData != null) {
					// Updating in place keeps the same ChatDataVO instance, so any code holding it
					// sees the new values.
					ValueObjectSerializer.Update<ChatDataVO>(result.miniData, _miniData);
				} else {
					result.miniData = ValueObjectSerializer.Deserialize<ChatDataVO>(_miniData);
				}
			} else {
				result.miniData = null;
			}
			result.value = ElmenexHelpers.GetContainer(model["value"]).IntValue;
			result.position = ElmenexHelpers.GetContainer(model["position"]).IntValue;
		}

		//TreeNode overriden methods
		public override object Deserialize (TreeNode model)
		{
			var result = new UserRatingsItem();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update (object obj, TreeNode model)
		{
			var result = (UserRatingsItem)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsItem result, TreeNode model)
		{
			result.chunk = model.ExtractString("chunk", null);
			var _miniData = model.ExtractNode("miniData");
			// Any non-null node counts as present here, even one that holds no values.
			if (_miniData != null) {
				if (result.miniData != null) {
					ValueObjectSerializer.Update<ChatDataVO>(result.miniData, _miniData);
				} else {
					result.miniData = ValueObjectSerializer.Deserialize<ChatDataVO>(_miniData);
				}
			} else {
				result.miniData = null;
			}
			result.value = model.ExtractInt("value", 0);
			result.position = model.ExtractInt("position", 0);
		}
	}
}
