/*
 * Fills a GARDETOR.GOB.TutorialNodeTips object (an id, a picture name and two integer settings)
 * from either a LuasrvModel<TreeNode, int> or a TreeNode. Deserialize creates a new instance, and
 * Update casts and refills an existing one. Both forward to the UpdateInternal overload for their
 * input type. Only the TreeNode path reports the picture name through PublishAssetName.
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
    public sealed class TutorialNodeTipsSerializer : ValueObjectSerializer
    {
        public TutorialNodeTipsSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialNodeTips();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialNodeTips)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialNodeTips result, LuasrvModel<TreeNode, int> model)
        {
            // Values are read through GetContainer on each keyed entry. No asset name is published
            // on this path, so a tipPic loaded this way is never passed to PublishAssetName.
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.tipPic = ElmenexHelpers.GetContainer(model["tipPic"]).StringValue;
            result.preset = ElmenexHelpers.GetContainer(model["preset"]).IntValue;
            result.alignment = ElmenexHelpers.GetContainer(model["alignment"]).IntValue;
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.TutorialNodeTips();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.TutorialNodeTips)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TutorialNodeTips result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.tipPic = ElmenexHelpers.ExtractString(model, "tipPic", null);
            // The name is published right after it is read, before the remaining fields. If tipPic
            // came back as the null third argument, null is what gets passed.
            PublishAssetName(result.tipPic);
            result.preset = ElmenexHelpers.ExtractInt(model, "preset", 0);
            result.alignment = ElmenexHelpers.ExtractInt(model, "alignment", 0);
        }
    }
}
