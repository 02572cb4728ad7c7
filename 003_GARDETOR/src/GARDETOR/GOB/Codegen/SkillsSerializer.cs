/*
 * Reads a Skills object's code, doc, baseValue and groupId from a LuasrvModel or a TreeNode.
 * Deserialize creates the object and Update refills a supplied one, both through the
 * UpdateInternal for their input form.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
	public sealed class SkillsSerializer : ValueObjectSerializer
	{
		public SkillsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			Skills result = new Skills();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			Skills result = (Skills)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(Skills result, LuasrvModel<TreeNode, int> model)
		{
			result.code =  ElmenexHelpers.GetContainer(model["code"]).StringValue;
			result.doc =  ElmenexHelpers.GetContainer(model["doc"]).StringValue;
			// baseValue is stored as a float, so the double read here is narrowed: 16777217
			// becomes 16777216f, and 0.1 keeps only float precision.
			result.baseValue =  (float)ElmenexHelpers.GetContainer(model["baseValue"]).DoubleValue;
			result.groupId =  ElmenexHelpers.GetContainer(model["groupId"]).IntValue;
		}

		public override object Deserialize(TreeNode model)
		{
			Skills result = new Skills();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			Skills result = (Skills)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(Skills result, TreeNode model)
		{
			result.code =  ElmenexHelpers.ExtractString(model,"code", default(string));
			result.doc =  ElmenexHelpers.ExtractString(model,"doc", default(string));
			// Same narrowing as the other path; an absent key gives the default 0, which becomes
			// 0f.
			result.baseValue =  (float)ElmenexHelpers.ExtractDouble(model,"baseValue", 0);
			result.groupId =  ElmenexHelpers.ExtractInt(model,"groupId", 0);
		}
	}
}
