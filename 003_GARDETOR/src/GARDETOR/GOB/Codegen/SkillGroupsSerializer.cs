/*
 * Maps a SkillGroups object's code (int) and tracked (bool) from either a LuasrvModel read by key
 * or a TreeNode read through ElmenexHelpers with defaults 0 and false. Deserialize builds a fresh
 * object and Update refills a given one. Both share the UpdateInternal for their input form, so
 * the two entry points set the same fields.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class SkillGroupsSerializer : ValueObjectSerializer
	{
		public SkillGroupsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			SkillGroups result = new SkillGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException if obj is not a SkillGroups.
			SkillGroups result = (SkillGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(SkillGroups result, LuasrvModel<TreeNode, int> model)
		{
			result.code =  ElmenexHelpers.GetContainer(model["code"]).IntValue;
			result.tracked =  ElmenexHelpers.GetContainer(model["tracked"]).BoolValue;
		}

		public override object Deserialize(TreeNode model)
		{
			SkillGroups result = new SkillGroups();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			SkillGroups result = (SkillGroups)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(SkillGroups result, TreeNode model)
		{
			result.code =  ElmenexHelpers.ExtractInt(model,"code", 0);
			result.tracked =  ElmenexHelpers.ExtractBool(model,"tracked", false);
		}
	}
}
