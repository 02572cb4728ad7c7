#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LangTemplatesSerializer : ValueObjectSerializer
	{
		public LangTemplatesSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LangTemplates result = new LangTemplates();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LangTemplates obj_genericType = (LangTemplates)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LangTemplates result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
			result.text = ElmenexHelpers.GetContainer(model["text"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LangTemplates result = new LangTemplates();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LangTemplates obj_genericType = (LangTemplates)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LangTemplates result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.code = ElmenexHelpers.ExtractString(model, "code");
			result.text = ElmenexHelpers.ExtractString(model, "text");
		}
	}
}
