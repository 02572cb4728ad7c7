/*
 * Fills a ClanInviteVO with its id, its creation and expiry times, and a nested clan record taken
 * from the clanMiniData key. Deserialize and Update in each format route to a shared
 * UpdateInternal. The nested record is handed to ValueObjectSerializer's generic Update or
 * Deserialize for ClanData, so the inner mapping is delegated rather than done here.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ClanInviteVO" />
	/// </summary>
	public sealed class ClanInviteVOSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ClanInviteVOSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ClanInviteVO result = new ClanInviteVO();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The cast throws InvalidCastException when obj is not a ClanInviteVO.
			ClanInviteVO result = (ClanInviteVO)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanInviteVO result, LuasrvModel<TreeNode, Int32> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.createTime = ElmenexHelpers.GetContainer(model["createTime"]).DoubleValue;
			result.expireTime = ElmenexHelpers.GetContainer(model["expireTime"]).DoubleValue;

			{
				// The input key is clanMiniData while the target field is clanInfo.
				LuasrvModel<TreeNode, Int32> valueModel = model["clanMiniData"];
				if (!ElmenexHelpers.IsEmptyOrDefault(valueModel))
				{
					// Reusing an existing clanInfo through Update keeps the same instance, so
					// other code holding a reference sees the new values; only when none exists is
					// a fresh one deserialized.
					if (result.clanInfo != default(ClanData))
					{
						ValueObjectSerializer.Update<ClanData>(result.clanInfo, valueModel);
					}
					else
					{
						result.clanInfo = ValueObjectSerializer.Deserialize<ClanData>(valueModel);
					}
				}
				else
				{
					// An empty node clears clanInfo, so a clan record from an earlier update does
					// not survive on a reused invite.
					result.clanInfo = default(ClanData);
				}
			}
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ClanInviteVO result = new ClanInviteVO();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ClanInviteVO result = (ClanInviteVO)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanInviteVO result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			result.createTime = ElmenexHelpers.ExtractDouble(model, "createTime", default(Double));
			result.expireTime = ElmenexHelpers.ExtractDouble(model, "expireTime", default(Double));

			{
				TreeNode valueModel = ElmenexHelpers.ExtractNode(model, "clanMiniData");
				// Same three-way choice as the LuasrvModel path: update in place, create, or clear
				// when ExtractNode yields default(TreeNode).
				if (valueModel != default(TreeNode))
				{
					if (result.clanInfo != default(ClanData))
					{
						ValueObjectSerializer.Update<ClanData>(result.clanInfo, valueModel);
					}
					else
					{
						result.clanInfo = ValueObjectSerializer.Deserialize<ClanData>(valueModel);
					}
				}
				else
				{
					result.clanInfo = default(ClanData);
				}
			}
		}

		#endregion
	}
}
