#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LevelStepsSerializer : ValueObjectSerializer
	{
		public LevelStepsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LevelSteps result = new LevelSteps();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LevelSteps obj_genericType = (LevelSteps)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LevelSteps result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.level = ElmenexHelpers.GetContainer(model["level"]).IntValue;
			result.exp = ElmenexHelpers.GetContainer(model["exp"]).IntValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LevelSteps result = new LevelSteps();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LevelSteps obj_genericType = (LevelSteps)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LevelSteps result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.level = ElmenexHelpers.ExtractInt(model, "level");
			result.exp = ElmenexHelpers.ExtractInt(model, "exp");
		}
	}
}
