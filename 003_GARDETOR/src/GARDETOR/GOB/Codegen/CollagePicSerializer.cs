/*
 * Fills a CollagePic with ids, an offer item, two display flags, a skills string, a preset picture
 * and an order. Both formats go through Deserialize (new object) or Update (existing object) into
 * their own UpdateInternal. Only the TreeNode path also sets visibleCondition. It does so by
 * handing the visibleCondition node to ParseAsBlindTree on the GoBJsTree singleton.
 */
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="CollagePic" />
	/// </summary>
	public sealed class CollagePicSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public CollagePicSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			CollagePic result = new CollagePic();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			// The cast throws InvalidCastException when obj is not a CollagePic.
			CollagePic result = (CollagePic)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(CollagePic result, LuasrvModel<TreeNode, Int32> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.collageId = ElmenexHelpers.GetContainer(model["collageId"]).IntValue;
			result.offerItem = ElmenexHelpers.GetContainer(model["offerItem"]).IntValue;
			// visiblePerks and endLine are read as booleans, while skills is kept as a plain
			// string; its contents are not parsed here.
			result.visiblePerks = ElmenexHelpers.GetContainer(model["visiblePerks"]).BoolValue;
			result.endLine = ElmenexHelpers.GetContainer(model["endLine"]).BoolValue;
			result.skills = ElmenexHelpers.GetContainer(model["skills"]).StringValue;
			result.presetPic = ElmenexHelpers.GetContainer(model["presetPic"]).IntValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			CollagePic result = new CollagePic();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			CollagePic result = (CollagePic)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(CollagePic result, TreeNode model)
		{
			// Each extract call receives the type's default as its third argument: 0 for ints,
			// false for booleans, null for the string.
			result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
			result.collageId = ElmenexHelpers.ExtractInt(model, "collageId", default(Int32));
			result.offerItem = ElmenexHelpers.ExtractInt(model, "offerItem", default(Int32));
			result.visiblePerks = ElmenexHelpers.ExtractBool(model, "visiblePerks", default(Boolean));
			result.endLine = ElmenexHelpers.ExtractBool(model, "endLine", default(Boolean));
			result.skills = ElmenexHelpers.ExtractString(model, "skills", default(String));
			result.presetPic = ElmenexHelpers.ExtractInt(model, "presetPic", default(Int32));
			result.order = ElmenexHelpers.ExtractInt(model, "order", default(Int32));
			// The LuasrvModel path has no counterpart for this line, so on that path
			// visibleCondition keeps whatever value the object already held.
			result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition"));
		}

		#endregion
	}
}
