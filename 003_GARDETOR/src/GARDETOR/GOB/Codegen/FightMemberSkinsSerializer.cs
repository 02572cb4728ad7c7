/*
 * Maps FightMemberSkins records from a LuasrvModel tree or a TreeNode; each record holds a
 * character's prefab, head and body names, asset names, skin color, avatar id, order and onCreate
 * flag. Deserialize builds a new instance and Update refills a given one, each handing off to the
 * UpdateInternal overload for the model's type. Both routes set the same fourteen fields. Only the
 * TreeNode route passes asset names to PublishAssetName, four of them, each straight after it is
 * read.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.AmfSerialization;
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.LoggingModule.ElmenexLogging;
namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Battle battle character skins serializer
	/// </summary>
	public sealed class FightMemberSkinsSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FightMemberSkinsSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			FightMemberSkins result = new FightMemberSkins();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a FightMemberSkins; all fourteen fields
			// are then overwritten.
			FightMemberSkins result = (FightMemberSkins)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightMemberSkins result, LuasrvModel<TreeNode, int> model)
		{
			// No PublishAssetName call happens on this route, so the asset names read here are
			// only stored on the object.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.fightMemberId = ElmenexHelpers.GetContainer(model["fightMemberId"]).IntValue;
			result.prefab = ElmenexHelpers.GetContainer(model["prefab"]).StringValue;
			result.headName = ElmenexHelpers.GetContainer(model["headName"]).StringValue;
			result.bodyName = ElmenexHelpers.GetContainer(model["bodyName"]).StringValue;
			result.headAssetName = ElmenexHelpers.GetContainer(model["headAssetName"]).StringValue;
			result.bodyAssetName = ElmenexHelpers.GetContainer(model["bodyAssetName"]).StringValue;
			result.assetName = ElmenexHelpers.GetContainer(model["assetName"]).StringValue;
			result.firstPersonHandsAssetName = ElmenexHelpers.GetContainer(model["firstPersonHandsAssetName"]).StringValue;
			result.skinColor = ElmenexHelpers.GetContainer(model["skinColor"]).StringValue;
			result.avatarId = ElmenexHelpers.GetContainer(model["avatarId"]).IntValue;
			result.onCreate = ElmenexHelpers.GetContainer(model["onCreate"]).BoolValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			FightMemberSkins result = new FightMemberSkins();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			FightMemberSkins result = (FightMemberSkins)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightMemberSkins result, TreeNode model)
		{
			// Integer keys fall back to 0, string keys to null and onCreate to false.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.fightMemberId = ElmenexHelpers.ExtractInt(model, "fightMemberId", 0);
			result.prefab = ElmenexHelpers.ExtractString(model, "prefab", null);
			result.headName = ElmenexHelpers.ExtractString(model, "headName", null);
			result.bodyName = ElmenexHelpers.ExtractString(model, "bodyName", null);
			result.headAssetName = ElmenexHelpers.ExtractString(model, "headAssetName", null);
			// Each publish call sits right after its assignment, so a missing key passes the null
			// fallback to PublishAssetName; prefab, headName, bodyName and skinColor are never
			// published.
			PublishAssetName(result.headAssetName);
			result.bodyAssetName = ElmenexHelpers.ExtractString(model, "bodyAssetName", null);
			PublishAssetName(result.bodyAssetName);
			result.assetName = ElmenexHelpers.ExtractString(model, "assetName", null);
			// assetName and firstPersonHandsAssetName follow the same read-then-publish order,
			// giving four publish calls per record on this route.
			PublishAssetName(result.assetName);
			result.firstPersonHandsAssetName = ElmenexHelpers.ExtractString(model, "firstPersonHandsAssetName", null);
			PublishAssetName(result.firstPersonHandsAssetName);
			result.skinColor = ElmenexHelpers.ExtractString(model, "skinColor", null);
			result.avatarId = ElmenexHelpers.ExtractInt(model, "avatarId", 0);
			result.onCreate = ElmenexHelpers.ExtractBool(model, "onCreate", false);
			result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
		}
    }
}
