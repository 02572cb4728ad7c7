/*
 * Fills a ClanMember with presence data (last offline time, fight and party ids, online flag) plus
 * a nested chat-data record read from userMiniData. Both the LuasrvModel and TreeNode formats go
 * through Deserialize for a new object or Update for an existing one, then into that format's
 * UpdateInternal. The nested ChatDataVO is delegated through ValueObjectSerializer. It is updated
 * in place when present and cleared when the input carries no data.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ClanMember" />
	/// </summary>
	public sealed class ClanMemberSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ClanMemberSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ClanMember result = new ClanMember();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The cast throws InvalidCastException when obj is not a ClanMember.
			ClanMember result = (ClanMember)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanMember result, LuasrvModel<TreeNode, Int32> model)
		{
			// The field lastOnline is filled from the key lastOfflineTime, not from a key of the
			// same name; keep both paths in step if either changes.
			result.lastOnline = ElmenexHelpers.GetContainer(model["lastOfflineTime"]).DoubleValue;
			result.fightId = ElmenexHelpers.GetContainer(model["fightId"]).StringValue;
			result.partyId = ElmenexHelpers.GetContainer(model["partyId"]).StringValue;
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.online = ElmenexHelpers.GetContainer(model["online"]).BoolValue;

			{
				// userMiniData feeds the chatData field.
				LuasrvModel<TreeNode, Int32> valueModel = model["userMiniData"];
				if (!ElmenexHelpers.IsEmptyOrDefault(valueModel))
				{
					// Updating in place preserves the ChatDataVO instance across refreshes;
					// Deserialize runs only when chatData is still default.
					if (result.chatData != default(ChatDataVO))
					{
						ValueObjectSerializer.Update<ChatDataVO>(result.chatData, valueModel);
					}
					else
					{
						result.chatData = ValueObjectSerializer.Deserialize<ChatDataVO>(valueModel);
					}
				}
				else
				{
					// Missing or empty userMiniData resets chatData, so an earlier chat record is
					// not left behind on a reused member object.
					result.chatData = default(ChatDataVO);
				}
			}
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ClanMember result = new ClanMember();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ClanMember result = (ClanMember)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanMember result, TreeNode model)
		{
			// Same key mapping as the LuasrvModel path: lastOfflineTime lands in lastOnline.
			result.lastOnline = ElmenexHelpers.ExtractDouble(model, "lastOfflineTime", default(Double));
			result.fightId = ElmenexHelpers.ExtractString(model, "fightId", default(String));
			result.partyId = ElmenexHelpers.ExtractString(model, "partyId", default(String));
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			result.online = ElmenexHelpers.ExtractBool(model, "online", default(Boolean));

			{
				TreeNode valueModel = ElmenexHelpers.ExtractNode(model, "userMiniData");
				if (valueModel != default(TreeNode))
				{
					if (result.chatData != default(ChatDataVO))
					{
						ValueObjectSerializer.Update<ChatDataVO>(result.chatData, valueModel);
					}
					else
					{
						result.chatData = ValueObjectSerializer.Deserialize<ChatDataVO>(valueModel);
					}
				}
				else
				{
					result.chatData = default(ChatDataVO);
				}
			}
		}

		#endregion
	}
}
