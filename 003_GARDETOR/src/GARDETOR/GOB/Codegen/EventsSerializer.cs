/*
 * Fills Events objects from either a LuasrvModel tree or a TreeNode. Deserialize creates a fresh
 * object and Update writes into an existing one, and both hand off to the UpdateInternal overload
 * that matches the model's static type. The LuasrvModel route reads eight scalar fields. The
 * TreeNode route also builds the four condition and impact trees and the items model, and reports
 * the picture asset name.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.AmfSerialization;
using System;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.LoggingModule.ElmenexLogging;
using GARDETOR.GOB.JsTree;
namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Event serializer
	/// </summary>
	public sealed class EventsSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public EventsSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			Events result = new Events();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// The cast throws InvalidCastException when obj is not an Events, and any field the
			// chosen route does not set keeps its current value.
			Events result = (Events)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(Events result, LuasrvModel<TreeNode, int> model)
		{
			// Only these eight fields are written on this route, and visibleCondition,
			// applyCondition, startImpact, finishImpact and items are left untouched, so on a new
			// object they stay at their defaults.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.eventGroupId = ElmenexHelpers.GetContainer(model["eventGroupId"]).IntValue;
			result.validity = ElmenexHelpers.GetContainer(model["validity"]).IntValue;
			result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
			result.pictureAssetName = ElmenexHelpers.GetContainer(model["pictureAssetName"]).StringValue;
			result.hidden = ElmenexHelpers.GetContainer(model["hidden"]).BoolValue;
			result.eventSettings = ElmenexHelpers.GetContainer(model["eventSettings"]).IntValue;
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			Events result = new Events();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			Events result = (Events)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(Events result, TreeNode model)
		{
			// Each Extract call gets the key and a fallback for the field's type, here 0, null or
			// false.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.eventGroupId = ElmenexHelpers.ExtractInt(model, "eventGroupId", 0);
			// Each of the four trees is parsed by the GoBJsTree instance that Get returns, from
			// the node ExtractNode gives back, with null passed as that node's fallback.
			result.visibleCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));
			result.applyCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "applyCondition", null));
			result.startImpact = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "startImpact", null));
			result.finishImpact = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "finishImpact", null));
			result.validity = ElmenexHelpers.ExtractInt(model, "validity", 0);
			result.description = ElmenexHelpers.ExtractString(model, "description", null);
			result.pictureAssetName = ElmenexHelpers.ExtractString(model, "pictureAssetName", null);
			// This call comes after the assignment so it sees the value just read, which is null
			// when the fallback applied.
			PublishAssetName(result.pictureAssetName);
			result.hidden = ElmenexHelpers.ExtractBool(model, "hidden", false);
			result.eventSettings = ElmenexHelpers.ExtractInt(model, "eventSettings", 0);
			// Uses ExtractNodeSafe rather than ExtractNode, and wraps the resulting node in a
			// LuasrvModel through Create.
			result.items = PrideRen.LuasrvMod.LuasrvModel.Create(ElmenexHelpers.ExtractNodeSafe(model, "items"));
		}
    }
}
