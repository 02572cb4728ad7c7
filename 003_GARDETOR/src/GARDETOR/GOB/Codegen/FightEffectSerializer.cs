/*
 * Maps a FightEffect record from either a LuasrvModel tree or a TreeNode, with Deserialize making
 * a new instance and Update refilling a given one. Both go through the UpdateInternal overload
 * that matches the model type. The two routes set the same thirteen fields under the same keys:
 * nine strings, two integers, one flag, and effectDuration as a double. Neither route publishes
 * asset names, so the prefab and sound clip strings are only stored.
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
	/// Battle VFX and SFX serializer
	/// </summary>
	public sealed class FightEffectSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FightEffectSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			FightEffect result = new FightEffect();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException if obj is not a FightEffect; every field is then
			// overwritten, so no earlier value survives the update.
			FightEffect result = (FightEffect)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightEffect result, LuasrvModel<TreeNode, int> model)
		{
			// Each value is read from the container that ElmenexHelpers.GetContainer returns for
			// its key, through the accessor matching the field's type; no fallback argument is
			// given on this route.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.selfPrefab = ElmenexHelpers.GetContainer(model["selfPrefab"]).StringValue;
			result.sidePrefab = ElmenexHelpers.GetContainer(model["sidePrefab"]).StringValue;
			result.sidePrefabDollCode = ElmenexHelpers.GetContainer(model["sidePrefabDollCode"]).StringValue;
			result.soundClip = ElmenexHelpers.GetContainer(model["soundClip"]).StringValue;
			result.soundClipEnd = ElmenexHelpers.GetContainer(model["soundClipEnd"]).StringValue;
			result.soundClipMiddle = ElmenexHelpers.GetContainer(model["soundClipMiddle"]).StringValue;
			// effectDuration is the only double in this type, read through DoubleValue here and
			// through ExtractDouble on the TreeNode route.
			result.effectDuration = ElmenexHelpers.GetContainer(model["effectDuration"]).DoubleValue;
			result.visibilityOverlay = ElmenexHelpers.GetContainer(model["visibilityOverlay"]).BoolValue;
			result.colorIcon = ElmenexHelpers.GetContainer(model["colorIcon"]).StringValue;
			result.colorTimer = ElmenexHelpers.GetContainer(model["colorTimer"]).StringValue;
			result.perkTplId = ElmenexHelpers.GetContainer(model["perkTplId"]).IntValue;
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			// The new instance is filled entirely by the overload below, which assigns all
			// thirteen fields.
			FightEffect result = new FightEffect();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			FightEffect result = (FightEffect)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightEffect result, TreeNode model)
		{
			// The fallbacks passed in are 0 for the integers, null for the strings, false for
			// visibilityOverlay and 0.0 for effectDuration.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.selfPrefab = ElmenexHelpers.ExtractString(model, "selfPrefab", null);
			result.sidePrefab = ElmenexHelpers.ExtractString(model, "sidePrefab", null);
			result.sidePrefabDollCode = ElmenexHelpers.ExtractString(model, "sidePrefabDollCode", null);
			result.soundClip = ElmenexHelpers.ExtractString(model, "soundClip", null);
			result.soundClipEnd = ElmenexHelpers.ExtractString(model, "soundClipEnd", null);
			result.soundClipMiddle = ElmenexHelpers.ExtractString(model, "soundClipMiddle", null);
			result.effectDuration = ElmenexHelpers.ExtractDouble(model, "effectDuration", 0.0);
			result.visibilityOverlay = ElmenexHelpers.ExtractBool(model, "visibilityOverlay", false);
			result.colorIcon = ElmenexHelpers.ExtractString(model, "colorIcon", null);
			result.colorTimer = ElmenexHelpers.ExtractString(model, "colorTimer", null);
			result.perkTplId = ElmenexHelpers.ExtractInt(model, "perkTplId", 0);
		}
    }
}
