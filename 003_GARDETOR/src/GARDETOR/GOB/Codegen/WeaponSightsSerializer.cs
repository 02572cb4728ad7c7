/*
 * Fills WeaponSights objects from a LuasrvModel tree or a TreeNode. Each source has a Deserialize
 * that creates a new object and an Update that overwrites an existing one, and both route to the
 * UpdateInternal for that source. Both versions read id, title, type and fov with identical keys.
 */
using GARDETOR.GOB.Codegen;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class WeaponSightsSerializer : ValueObjectSerializer
	{
		public WeaponSightsSerializer()
		{
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			WeaponSights result = new WeaponSights();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a WeaponSights.
			WeaponSights result = (WeaponSights)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(WeaponSights result, LuasrvModel<TreeNode, int> model)
		{
			// Values come straight from each key's container, with no explicit defaults.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.type = ElmenexHelpers.GetContainer(model["type"]).IntValue;
			result.fov = (float)ElmenexHelpers.GetContainer(model["fov"]).DoubleValue;
		}
		
		public override object Deserialize(TreeNode model)
		{
			WeaponSights result = new WeaponSights();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			WeaponSights result = (WeaponSights)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(WeaponSights result, TreeNode model)
		{
			// Missing keys fall back to 0 or null, so stale values from a previous update are
			// overwritten.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.type = ElmenexHelpers.ExtractInt(model, "type", 0);
			// fov is narrowed from double to float.
			result.fov = (float)ElmenexHelpers.ExtractDouble(model, "fov", 0);
		}

	}
}
