#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LocalNotificationsSerializer : ValueObjectSerializer
	{
		public LocalNotificationsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LocalNotifications result = new LocalNotifications();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LocalNotifications obj_genericType = (LocalNotifications)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalNotifications result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.text = ElmenexHelpers.GetContainer(model["text"]).StringValue;
			result.group = ElmenexHelpers.GetContainer(model["group"]).StringValue;
			result.time = ElmenexHelpers.GetContainer(model["time"]).IntValue;
			result.category = ElmenexHelpers.GetContainer(model["category"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LocalNotifications result = new LocalNotifications();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LocalNotifications obj_genericType = (LocalNotifications)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalNotifications result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.title = ElmenexHelpers.ExtractString(model, "title");
			result.text = ElmenexHelpers.ExtractString(model, "text");
			result.group = ElmenexHelpers.ExtractString(model, "group");
			result.time = ElmenexHelpers.ExtractInt(model, "time");
			result.category = ElmenexHelpers.ExtractString(model, "category");
		}
	}
}
