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
	public sealed class LeagueLabelsSerializer : ValueObjectSerializer
	{
		public LeagueLabelsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LeagueLabels result = new LeagueLabels();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LeagueLabels obj_genericType = (LeagueLabels)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LeagueLabels result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.league = ElmenexHelpers.GetContainer(model["league"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
			result.titleForReward = ElmenexHelpers.GetContainer(model["titleForReward"]).StringValue;
			result.frameDescription = ElmenexHelpers.GetContainer(model["frameDescription"]).StringValue;
			result.labelImgAssetName = ElmenexHelpers.GetContainer(model["labelImgAssetName"]).StringValue;
			result.topImgAssetName = ElmenexHelpers.GetContainer(model["topImgAssetName"]).StringValue;
			result.color = ElmenexHelpers.GetContainer(model["color"]).StringValue;
			result.pointsText = ElmenexHelpers.GetContainer(model["pointsText"]).StringValue;
			if(result.dropItems != null)
				result.dropItems.Clear();
			else
				result.dropItems = new List<int>();
			if(model["dropItems"] != null)
			{
				for(ChildNode<TreeNode, int> cur = model["dropItems"].Childs; cur != null; cur = cur.Next)
				{
					LuasrvModel<TreeNode, int> element = cur.model;
					if(element != null && !ElmenexHelpers.IsEmptyOrDefault(element))
					{
						result.dropItems.Add(element.Container.IntValue);
					}
				}
			}
			result.leagueBannerAssetName = ElmenexHelpers.GetContainer(model["leagueBannerAssetName"]).StringValue;
			result.winLabel = ElmenexHelpers.GetContainer(model["winLabel"]).StringValue;
			result.loseLabel = ElmenexHelpers.GetContainer(model["loseLabel"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LeagueLabels result = new LeagueLabels();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LeagueLabels obj_genericType = (LeagueLabels)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LeagueLabels result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.league = ElmenexHelpers.ExtractInt(model, "league");
			result.title = ElmenexHelpers.ExtractString(model, "title");
			result.description = ElmenexHelpers.ExtractString(model, "description");
			result.titleForReward = ElmenexHelpers.ExtractString(model, "titleForReward");
			result.frameDescription = ElmenexHelpers.ExtractString(model, "frameDescription");
			result.labelImgAssetName = ElmenexHelpers.ExtractString(model, "labelImgAssetName");
			ValueObjectSerializer.PublishAssetName(result.labelImgAssetName);
			result.topImgAssetName = ElmenexHelpers.ExtractString(model, "topImgAssetName");
			ValueObjectSerializer.PublishAssetName(result.topImgAssetName);
			result.color = ElmenexHelpers.ExtractString(model, "color");
			result.pointsText = ElmenexHelpers.ExtractString(model, "pointsText");
			if(result.dropItems != null)
				result.dropItems.Clear();
			else
				result.dropItems = new List<int>();
			TreeNode dropItemsList = ElmenexHelpers.ExtractNode(model, "dropItems");
			if(dropItemsList != null)
			{
				List<TreeNode> dropItemsList_list = dropItemsList.ListValue;
				if(dropItemsList_list != null)
				{
					for(int i = 0; i < dropItemsList_list.Count; i++)
					{
						result.dropItems.Add(dropItemsList_list[i].IntValue);
					}
				}
				else
				{
					foreach(KeyValuePair<string, TreeNode> item in dropItemsList.DictionaryValue)
					{
						result.dropItems.Add(item.Value.IntValue);
					}
				}
			}
			result.leagueBannerAssetName = ElmenexHelpers.ExtractString(model, "leagueBannerAssetName");
			ValueObjectSerializer.PublishAssetName(result.leagueBannerAssetName);
			result.winLabel = ElmenexHelpers.ExtractString(model, "winLabel");
			result.loseLabel = ElmenexHelpers.ExtractString(model, "loseLabel");
		}
	}
}
