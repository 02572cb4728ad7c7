/*
 * Fills a GARDETOR.GOB.UserBuffData object from either a LuasrvModel<TreeNode, int> or a TreeNode;
 * it holds its own id, the id of its nested template object and an expiry time. Deserialize builds
 * a new instance, and Update casts and refills an existing one, each through the UpdateInternal
 * overload for its input type.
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
    public sealed class UserBuffDataSerializer : ValueObjectSerializer
    {
        public UserBuffDataSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.UserBuffData();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = (GARDETOR.GOB.UserBuffData)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.UserBuffData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            // The template is a nested object, and only its id is kept. When the model has no tpl
            // entry, the id is set to 0 instead of being read.
            var tpl = model["tpl"];
            result.tplId = tpl != null ? ElmenexHelpers.GetContainer(tpl["id"]).IntValue : 0;
            result.expireTime = ElmenexHelpers.GetContainer(model["expireTime"]).DoubleValue;
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.UserBuffData();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.UserBuffData)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.UserBuffData result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.tplId = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "tpl"), "id", 0);
            // expireTime stays a double, with 0.0 as the third argument, and is not narrowed to
            // float.
            result.expireTime = ElmenexHelpers.ExtractDouble(model, "expireTime", 0.0);
        }
    }
}
