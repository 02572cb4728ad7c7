#if ! UNITY_UNITY_24
#endif
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem;
using UnityEngine;

namespace GARDETOR.GOB.Codegen
{
	public sealed class MapModePointsSerializer : ValueObjectSerializer
	{
		public MapModePointsSerializer() : base ()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			MapModePoints result = new MapModePoints();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			MapModePoints obj_genericType = (MapModePoints)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(MapModePoints result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.x = ElmenexHelpers.GetContainer(model["x"]).IntValue;
			result.z = ElmenexHelpers.GetContainer(model["z"]).IntValue;
			result.radius = ElmenexHelpers.GetContainer(model["radius"]).IntValue;
			result.scorePerTick = ElmenexHelpers.GetContainer(model["scorePerTick"]).IntValue;
			result.captureDuration = ElmenexHelpers.GetContainer(model["captureDuration"]).IntValue;
			result.yTop = ElmenexHelpers.GetContainer(model["yTop"]).IntValue;
			result.yBottom = ElmenexHelpers.GetContainer(model["yBottom"]).IntValue;
			result.mapModeId = ElmenexHelpers.GetContainer(model["mapModeId"]).IntValue;
			result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
			result.path = ElmenexHelpers.GetContainer(model["path"]).StringValue;
			result.progressTeamId = ElmenexHelpers.GetContainer(model["progressTeamId"]).IntValue;
			result.labelOffset = (float)ElmenexHelpers.GetContainer(model["labelOffset"]).DoubleValue;
		}

		public override object Deserialize(TreeNode model)
		{
			MapModePoints result = new MapModePoints();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			MapModePoints obj_genericType = (MapModePoints)obj;
			UpdateInternal(obj_genericType, model);
		}

		private void UpdateInternal(MapModePoints result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id");
			result.x = ElmenexHelpers.ExtractInt(model, "x");
			result.z = ElmenexHelpers.ExtractInt(model, "z");
			result.radius = ElmenexHelpers.ExtractInt(model, "radius");
			result.scorePerTick = ElmenexHelpers.ExtractInt(model, "scorePerTick");
			result.captureDuration = ElmenexHelpers.ExtractInt(model, "captureDuration");
			result.yTop = ElmenexHelpers.ExtractInt(model, "yTop");
			result.yBottom = ElmenexHelpers.ExtractInt(model, "yBottom");
			result.mapModeId = ElmenexHelpers.ExtractInt(model, "mapModeId");
			result.label = ElmenexHelpers.ExtractString(model, "label");
			result.path = ElmenexHelpers.ExtractString(model, "path");
			result.progressTeamId = ElmenexHelpers.ExtractInt(model, "progressTeamId");
			result.labelOffset = (float)ElmenexHelpers.ExtractDouble(model, "labelOffset");
		}
	}
}
