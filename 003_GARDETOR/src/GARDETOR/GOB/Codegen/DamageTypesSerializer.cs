/*
 * Copies damage-type records (id, label, code, title, resistSkill) from a LuasrvModel or a
 * TreeNode into DamageTypes. Deserialize creates the target and Update reuses a given one, and
 * each delegates to the UpdateInternal overload for its input shape.
 */
namespace GARDETOR.GOB.Codegen
{
	using GARDETOR.GOB.JsTree;
	using GARDETOR.ResourceSystem;
    using PrideRen.StreamSerialization.LuasrvModel;
    using PrideRen.StreamSerialization.TreeNodeContainer;

	/// <summary>
	/// Автомаитчиески сгенерированный сериализатор типа урона
	/// </summary>
	public sealed class DamageTypesSerializer : ValueObjectSerializer
	{
		public DamageTypesSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new DamageTypes();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException when obj is not a DamageTypes; the existing instance is
		/// overwritten field by field.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (DamageTypes)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(DamageTypes result,LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
            // code is read as an integer while label, title and resistSkill are strings; the
            // TreeNode overload keeps the same typing.
            result.code = ElmenexHelpers.GetContainer(model["code"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.resistSkill = ElmenexHelpers.GetContainer(model["resistSkill"]).StringValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new DamageTypes();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			var result = (DamageTypes)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Missing keys take the fallbacks passed here, 0 for integers and null for strings; unlike
		/// some sibling serializers, no asset names are published.
		/// </summary>
		private void UpdateInternal(DamageTypes result,TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
            result.label = model.ExtractString("label",null);
            result.code = model.ExtractInt("code", 0);
            result.title = model.ExtractString("title",null);
            result.resistSkill = model.ExtractString("resistSkill",null);
			return;
		}
	}
}
