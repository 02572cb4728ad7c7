#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class LobbyAdvertsSerializer : ValueObjectSerializer
	{
		public LobbyAdvertsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			LobbyAdverts result = new LobbyAdverts();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			LobbyAdverts obj_genericType = (LobbyAdverts)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LobbyAdverts result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.text = ElmenexHelpers.GetContainer(model["text"]).StringValue;
			result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
			result.storeItemId = ElmenexHelpers.GetContainer(model["storeItemId"]).IntValue;
			result.paymentPositionId = ElmenexHelpers.GetContainer(model["paymentPositionId"]).IntValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.attr = ElmenexHelpers.GetContainer(model["attr"]).StringValue;
			result.userTask = ElmenexHelpers.GetContainer(model["userTask"]).IntValue;
			result.expireTimeOffset = ElmenexHelpers.GetContainer(model["expireTimeOffset"]).IntValue;
			result.nakedSale = ElmenexHelpers.GetContainer(model["nakedSale"]).BoolValue;
			result.buff = ElmenexHelpers.GetContainer(model["buff"]).IntValue;
			result.adLabel = ElmenexHelpers.GetContainer(model["adLabel"]).StringValue;
			result.shortTitle = ElmenexHelpers.GetContainer(model["shortTitle"]).StringValue;
			result.pictureAssetLobbyPreview = ElmenexHelpers.GetContainer(model["pictureAssetLobbyPreview"]).StringValue;
			result.descriptionOfferWindow = ElmenexHelpers.GetContainer(model["descriptionOfferWindow"]).StringValue;
		}

		public override object Deserialize(TreeNode model)
		{
			LobbyAdverts result = new LobbyAdverts();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			LobbyAdverts obj_genericType = (LobbyAdverts)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(LobbyAdverts result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.text = ElmenexHelpers.ExtractString(model, "text");
			result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset");
			ValueObjectSerializer.PublishAssetName(result.pictureAsset);
			result.storeItemId = ElmenexHelpers.ExtractInt(model, "storeItemId");
			result.paymentPositionId = ElmenexHelpers.ExtractInt(model, "paymentPositionId");
			result.order = ElmenexHelpers.ExtractInt(model, "order");
			result.attr = ElmenexHelpers.ExtractString(model, "attr");
			result.visibleCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition"));
			result.userTask = ElmenexHelpers.ExtractInt(model, "userTask");
			result.expireTimeOffset = ElmenexHelpers.ExtractInt(model, "expireTimeOffset");
			result.nakedSale = ElmenexHelpers.ExtractBool(model, "nakedSale");
			result.buff = ElmenexHelpers.ExtractInt(model, "buff");
			result.adLabel = ElmenexHelpers.ExtractString(model, "adLabel");
			result.shortTitle = ElmenexHelpers.ExtractString(model, "shortTitle");
			result.pictureAssetLobbyPreview = ElmenexHelpers.ExtractString(model, "pictureAssetLobbyPreview");
			result.descriptionOfferWindow = ElmenexHelpers.ExtractString(model, "descriptionOfferWindow");
		}
	}
}
