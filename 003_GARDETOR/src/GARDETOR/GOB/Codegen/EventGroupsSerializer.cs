/*
 * Copies event-group records (id, title, minLevel, maxLevel, code) from a LuasrvModel or a
 * TreeNode into EventGroups. Deserialize creates the target and Update reuses one, each through
 * the UpdateInternal overload for its input shape.
 */
namespace GARDETOR.GOB.Codegen
{
	using GARDETOR.GOB.JsTree;
	using GARDETOR.ResourceSystem;
    using PrideRen.StreamSerialization.LuasrvModel;
    using PrideRen.StreamSerialization.TreeNodeContainer;

	/// <summary>
	/// Автомаитчиески сгенерированный сериализатор
	/// </summary>
	public sealed class EventGroupsSerializer : ValueObjectSerializer
	{
		public EventGroupsSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new EventGroups();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if obj is not an EventGroups; the fields are overwritten in
		/// place.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (EventGroups)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(EventGroups result,LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            // minLevel and maxLevel are read independently and no order between them is enforced:
            // a record with 10 and 5 is stored as given.
            result.minLevel = ElmenexHelpers.GetContainer(model["minLevel"]).IntValue;
            result.maxLevel = ElmenexHelpers.GetContainer(model["maxLevel"]).IntValue;
            result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new EventGroups();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			var result = (EventGroups)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Missing keys fall back to 0 or null as passed to each Extract call; no asset names are
		/// published.
		/// </summary>
		private void UpdateInternal(EventGroups result,TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
            result.title = model.ExtractString("title",null);
            result.minLevel = model.ExtractInt("minLevel", 0);
            result.maxLevel = model.ExtractInt("maxLevel", 0);
            result.code = model.ExtractString("code",null);
			return;
		}
	}
}
