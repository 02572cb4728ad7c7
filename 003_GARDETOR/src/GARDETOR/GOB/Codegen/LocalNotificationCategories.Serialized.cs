#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LocalNotificationCategoriesSerializer : ValueObjectSerializer
	{
		public LocalNotificationCategoriesSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LocalNotificationCategories result = new LocalNotificationCategories();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LocalNotificationCategories obj_genericType = (LocalNotificationCategories)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalNotificationCategories result, LuasrvModel<TreeNode, int> model)
		{
			result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LocalNotificationCategories result = new LocalNotificationCategories();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LocalNotificationCategories obj_genericType = (LocalNotificationCategories)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalNotificationCategories result, TreeNode model)
		{
			result.label = ElmenexHelpers.ExtractString(model, "label");
		}
	}
}
