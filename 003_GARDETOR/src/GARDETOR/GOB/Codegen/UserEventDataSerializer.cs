#if UNITY_5_3_OR_NEWER
#define ELMENEX_DEBUG
#endif

using PrideRen;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
    public sealed class UserEventDataSerializer : ValueObjectSerializer
    {
        public UserEventDataSerializer() : base() { }
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            UserEventData obj = new UserEventData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            UserEventData objConst = (UserEventData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserEventData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = model["id"].GetContainer().IntValue;
            result.started = model["started"].GetContainer().DoubleValue;
        }
        public override object Deserialize(TreeNode model)
        {
            UserEventData obj = new UserEventData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, TreeNode model)
        {
            UserEventData objConst = (UserEventData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserEventData result, TreeNode model)
        {
            result.id = model.ExtractInt("id", 0);
            result.started = model.ExtractDouble("started", 0.0f);
        }


    }
}
