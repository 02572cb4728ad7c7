/*
 * Maps a clan emblem record from either of two input trees onto a ClanEmblems object. The
 * LuasrvModel path reads each key through a container, and the TreeNode path extracts each key
 * with a typed default argument. Deserialize builds a fresh object and Update refills an existing
 * one. Both go into the matching UpdateInternal, so there is one field mapping per format.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ClanEmblems" />
	/// </summary>
	public sealed class ClanEmblemsSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ClanEmblemsSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ClanEmblems result = new ClanEmblems();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The explicit cast throws InvalidCastException when obj is not a ClanEmblems, before
			// any field is touched.
			ClanEmblems result = (ClanEmblems)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanEmblems result, LuasrvModel<TreeNode, Int32> model)
		{
			// Each key is copied into the field of the same name; the order of these reads does
			// not matter because each touches a separate key and field.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.colorCode = ElmenexHelpers.GetContainer(model["colorCode"]).StringValue;
			result.groupId = ElmenexHelpers.GetContainer(model["groupId"]).IntValue;
			result.imgAssetName = ElmenexHelpers.GetContainer(model["imgAssetName"]).StringValue;
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ClanEmblems result = new ClanEmblems();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ClanEmblems result = (ClanEmblems)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanEmblems result, TreeNode model)
		{
			// default(Int32) is 0 and default(String) is null; these are the values handed to each
			// extract call as its third argument.
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			result.order = ElmenexHelpers.ExtractInt(model, "order", default(Int32));
			result.colorCode = ElmenexHelpers.ExtractString(model, "colorCode", default(String));
			result.groupId = ElmenexHelpers.ExtractInt(model, "groupId", default(Int32));
			result.imgAssetName = ElmenexHelpers.ExtractString(model, "imgAssetName", default(String));

			// Only this TreeNode path passes imgAssetName to PublishAssetName, and it runs after
			// the field is set, so the published name is the one just read.
			ValueObjectSerializer.PublishAssetName(result.imgAssetName);
		}

		#endregion
	}
}
