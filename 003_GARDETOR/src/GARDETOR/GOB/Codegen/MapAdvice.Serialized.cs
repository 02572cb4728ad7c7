#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class MapAdviceSerializer : ValueObjectSerializer
	{
		public MapAdviceSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			MapAdvice result = new MapAdvice();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			MapAdvice obj_genericType = (MapAdvice)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(MapAdvice result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			MapAdvice result = new MapAdvice();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			MapAdvice obj_genericType = (MapAdvice)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(MapAdvice result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.title = ElmenexHelpers.ExtractString(model, "title");
		}
	}
}
