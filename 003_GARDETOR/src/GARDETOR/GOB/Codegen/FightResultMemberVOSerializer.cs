/*
 * Maps one fight member's result into FightResultMemberVO from either a LuasrvModel tree or a
 * TreeNode: id, kills, assists, deaths, position, score, team id and win flag. Deserialize creates
 * an instance and Update refills one, both through the UpdateInternal overload for the model type.
 * Both routes also read a nested ChatDataVO, handled by the generic ValueObjectSerializer calls
 * for that type.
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
	/// Fight team member result serializer
	/// </summary>
	public sealed class FightResultMemberVOSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FightResultMemberVOSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			FightResultMemberVO result = new FightResultMemberVO();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a FightResultMemberVO.
			FightResultMemberVO result = (FightResultMemberVO)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightResultMemberVO result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.assistKills = ElmenexHelpers.GetContainer(model["assistKills"]).IntValue;
			result.deaths = ElmenexHelpers.GetContainer(model["deaths"]).IntValue;
			result.kills = ElmenexHelpers.GetContainer(model["kills"]).IntValue;
			result.pos = ElmenexHelpers.GetContainer(model["pos"]).IntValue;
			result.score = ElmenexHelpers.GetContainer(model["score"]).IntValue;
			result.teamId = ElmenexHelpers.GetContainer(model["teamId"]).IntValue;
			result.teamWinner = ElmenexHelpers.GetContainer(model["teamWinner"]).BoolValue;
			// The nested object is read from the key userMiniData, although it is stored in the
			// chatData field.
			LuasrvModel<TreeNode, int> chatData = model["userMiniData"];
			// An empty or default node sets chatData to null, so an update without userMiniData
			// drops any chat data set earlier.
			if (!ElmenexHelpers.IsEmptyOrDefault(chatData))
			{
				// An existing ChatDataVO is updated in place, which keeps the same reference for
				// anything holding it; a new one is made only when chatData is null.
				if (result.chatData != null)
				{
					ValueObjectSerializer.Update<ChatDataVO>(result.chatData, chatData);
				}
				else
				{
					result.chatData = ValueObjectSerializer.Deserialize<ChatDataVO>(chatData);
				}
			}
			else
			{
				result.chatData = null;
			}
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			FightResultMemberVO result = new FightResultMemberVO();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			FightResultMemberVO result = (FightResultMemberVO)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightResultMemberVO result, TreeNode model)
		{
			// Integers fall back to 0 and teamWinner to false when their keys are missing.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.assistKills = ElmenexHelpers.ExtractInt(model, "assistKills", 0);
			result.deaths = ElmenexHelpers.ExtractInt(model, "deaths", 0);
			result.kills = ElmenexHelpers.ExtractInt(model, "kills", 0);
			result.pos = ElmenexHelpers.ExtractInt(model, "pos", 0);
			result.score = ElmenexHelpers.ExtractInt(model, "score", 0);
			result.teamId = ElmenexHelpers.ExtractInt(model, "teamId", 0);
			result.teamWinner = ElmenexHelpers.ExtractBool(model, "teamWinner", false);
			// On this route a missing key yields the null fallback, which takes the same clearing
			// branch as the empty check on the other route.
			TreeNode chatData = ElmenexHelpers.ExtractNode(model, "userMiniData", null);
			if (chatData != null)
			{
				if (result.chatData != null)
				{
					ValueObjectSerializer.Update<ChatDataVO>(result.chatData, chatData);
				}
				else
				{
					result.chatData = ValueObjectSerializer.Deserialize<ChatDataVO>(chatData);
				}
			}
			else
			{
				result.chatData = null;
			}
		}
    }
}
