/*
 * Fills a GARDETOR.GOB.TutorialSettings object (scene and map identifiers, health, quest id,
 * splash names and flags) from either a LuasrvModel<TreeNode, int> or a TreeNode. Deserialize
 * builds a new instance, and Update casts and refills an existing one, each through the
 * UpdateInternal overload for its input type. The TreeNode path does two things the model path
 * does not. It parses visibleCondition into a tree through GoBJsTree, and it passes both splash
 * names to PublishAssetName.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.Amf3;
using PrideRen.StreamSerialization.AmfSerialization.JCAi;
using PrideRen.StreamSerialization.Json;
using PrideRen.StreamSerialization.JsonSerialization.JCAi;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class TutorialSettingsSerializer : ValueObjectSerializer
    {
        public TutorialSettingsSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialSettings();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialSettings)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialSettings result, LuasrvModel<TreeNode, int> model)
        {
            // visibleCondition is not read on this path. An Update through a model therefore
            // leaves whatever condition the object already held, and a new instance keeps the
            // field's initial value.
            result.sceneName = ElmenexHelpers.GetContainer(model["sceneName"]).StringValue;
            result.mapModeId = ElmenexHelpers.GetContainer(model["mapModeId"]).IntValue;
            result.selfHealth = ElmenexHelpers.GetContainer(model["selfHealth"]).IntValue;
            result.tutorialQuest = ElmenexHelpers.GetContainer(model["tutorialQuest"]).IntValue;
            result.forceLocal = ElmenexHelpers.GetContainer(model["forceLocal"]).BoolValue;
            result.startSplash = ElmenexHelpers.GetContainer(model["startSplash"]).StringValue;
            result.finishSplash = ElmenexHelpers.GetContainer(model["finishSplash"]).StringValue;
            result.canSkip = ElmenexHelpers.GetContainer(model["canSkip"]).BoolValue;
            // The key strings are the only link to the data, so a renamed key must be changed in
            // both UpdateInternal overloads.
            result.levelThreshold = ElmenexHelpers.GetContainer(model["levelThreshold"]).IntValue;
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialSettings();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialSettings)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialSettings result, TreeNode model)
        {
            result.sceneName = ElmenexHelpers.ExtractString(model, "sceneName", null);
            result.mapModeId = ElmenexHelpers.ExtractInt(model, "mapModeId", 0);
            result.selfHealth = ElmenexHelpers.ExtractInt(model, "selfHealth", 0);
            // The raw node under visibleCondition is handed to the object returned by
            // GoBJsTree.Get(), and the parsed result is stored as is. When the key is absent, the
            // null third argument of ExtractNode is what gets handed over.
            result.visibleCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));
            result.tutorialQuest = ElmenexHelpers.ExtractInt(model, "tutorialQuest", 0);
            result.forceLocal = ElmenexHelpers.ExtractBool(model, "forceLocal", false);
            result.startSplash = ElmenexHelpers.ExtractString(model, "startSplash", null);
            // Each splash name is published immediately after it is read, start before finish.
            PublishAssetName(result.startSplash);
            result.finishSplash = ElmenexHelpers.ExtractString(model, "finishSplash", null);
            PublishAssetName(result.finishSplash);
            result.canSkip = ElmenexHelpers.ExtractBool(model, "canSkip", false);
            result.levelThreshold = ElmenexHelpers.ExtractInt(model, "levelThreshold", 0);
        }
    }
}
