#if ! UNITY_UNITY_24
#endif
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LocalSettingsSerializer : ValueObjectSerializer
	{
		public LocalSettingsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LocalSettings result = new LocalSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LocalSettings obj_genericType = (LocalSettings)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalSettings result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.fyberAppId = ElmenexHelpers.GetContainer(model["fyberAppId"]).StringValue;
			result.fyberSecurityToken = ElmenexHelpers.GetContainer(model["fyberSecurityToken"]).StringValue;
			result.clientMinimumVersion = ElmenexHelpers.GetContainer(model["clientMinimumVersion"]).StringValue;
			result.clientPreprodVersion = ElmenexHelpers.GetContainer(model["clientPreprodVersion"]).StringValue;
			result.preprodServerUrl = ElmenexHelpers.GetContainer(model["preprodServerUrl"]).StringValue;
			if(result.clientAppUrls != null)
				result.clientAppUrls.Clear();
			else
				result.clientAppUrls = new Dictionary<string, string>();
			if(model["clientAppUrls"] != null)
			{
				for(ChildNode<TreeNode, int> cur = model["clientAppUrls"].Childs; cur != null; cur = cur.Next)
				{
					LuasrvModel<TreeNode, int> element = cur.model;
					if(element != null && !ElmenexHelpers.IsEmptyOrDefault(element))
					{
						result.clientAppUrls[element.Key] = element.Container.StringValue;
					}
				}
			}
		}

		public override object Deserialize(TreeNode model)
		{
			LocalSettings result = new LocalSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LocalSettings obj_genericType = (LocalSettings)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LocalSettings result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.fyberAppId = ElmenexHelpers.ExtractString(model, "fyberAppId");
			result.fyberSecurityToken = ElmenexHelpers.ExtractString(model, "fyberSecurityToken");
			result.clientMinimumVersion = ElmenexHelpers.ExtractString(model, "clientMinimumVersion");
			result.clientPreprodVersion = ElmenexHelpers.ExtractString(model, "clientPreprodVersion");
			result.preprodServerUrl = ElmenexHelpers.ExtractString(model, "preprodServerUrl");
			if(result.clientAppUrls != null)
				result.clientAppUrls.Clear();
			else
				result.clientAppUrls = new Dictionary<string, string>();
			TreeNode clientAppUrlsList = ElmenexHelpers.ExtractNode(model, "clientAppUrls");
			if(clientAppUrlsList != null)
			{
				Dictionary<string, TreeNode> clientAppUrlsList_dict = clientAppUrlsList.DictionaryValue;
				if(clientAppUrlsList_dict != null)
				{
					foreach(KeyValuePair<string, TreeNode> item in clientAppUrlsList_dict)
					{
						result.clientAppUrls.Add(item.Key, item.Value.StringValue);
					}
				}
				else
				{
					List<TreeNode> clientAppUrlsList_list = clientAppUrlsList.ListValue;
					for(int i = 0; i < clientAppUrlsList_list.Count; i++)
					{
						result.clientAppUrls.Add(i.ToString(), clientAppUrlsList_list[i].StringValue);
					}
				}
			}
		}
	}
}
