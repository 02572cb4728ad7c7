/*
 * Fills a ClanRequest with its creation time, the requesting user's chat data, its id and two
 * values nested under a clientData sub-node, then calls OnDeserialize on the result. Deserialize
 * creates the object and Update reuses one; both reach the per-format UpdateInternal. The nested
 * ChatDataVO from userMiniData is updated in place, created, or reset to default. Which one
 * happens depends on whether the input carries it and whether chatData already exists.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ClanRequest" />
	/// </summary>
	public sealed class ClanRequestSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ClanRequestSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ClanRequest result = new ClanRequest();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The cast throws InvalidCastException when obj is not a ClanRequest.
			ClanRequest result = (ClanRequest)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanRequest result, LuasrvModel<TreeNode, Int32> model)
		{
			result.createTime = ElmenexHelpers.GetContainer(model["createTime"]).DoubleValue;

			{
				LuasrvModel<TreeNode, Int32> valueModel = model["userMiniData"];
				if (!ElmenexHelpers.IsEmptyOrDefault(valueModel))
				{
					// Reusing chatData keeps the existing instance; a new one is built only when
					// none is set.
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
					// An empty userMiniData clears chatData rather than leaving a previous value.
					result.chatData = default(ChatDataVO);
				}
			}

			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			// rating and description are read one level down, from model["clientData"], and rating
			// lands in the field baseRating.
			result.baseRating = ElmenexHelpers.GetContainer(model["clientData"]["rating"]).IntValue;
			result.description = ElmenexHelpers.GetContainer(model["clientData"]["description"]).StringValue;
			// OnDeserialize runs after every field is assigned, so it sees the complete request;
			// moving an assignment below this call would hide that field from it.
			result.OnDeserialize();
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ClanRequest result = new ClanRequest();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ClanRequest result = (ClanRequest)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanRequest result, TreeNode model)
		{
			result.createTime = ElmenexHelpers.ExtractDouble(model, "createTime", default(Double));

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

			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			// ExtractNodeSafe fetches clientData twice, once for each value, before rating and
			// description are extracted from it.
			result.baseRating = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "clientData"), "rating", default(Int32));
			result.description = ElmenexHelpers.ExtractString(ElmenexHelpers.ExtractNodeSafe(model, "clientData"), "description", default(String));
			// As in the LuasrvModel path, OnDeserialize must stay the last step.
			result.OnDeserialize();
		}

		#endregion
	}
}
