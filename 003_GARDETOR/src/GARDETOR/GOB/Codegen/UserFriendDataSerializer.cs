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
    public sealed class UserFriendDataSerializer : ValueObjectSerializer
    {
        public UserFriendDataSerializer() : base() { }
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            UserFriendData obj = new UserFriendData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            UserFriendData objConst = (UserFriendData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserFriendData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = model["id"].GetContainer().IntValue;
            result.online = model["online"].GetContainer().BoolValue;
            result.createTime = model["createTime"].GetContainer().DoubleValue;
            result.pending = model["pending"].GetContainer().StringValue;
            result.fightId = model["fightId"].GetContainer().StringValue;
            var currentSubmodel = model["userMiniData"];
            if (!currentSubmodel.IsEmptyOrDefault())
            {
                if (result.chatData != null)
                {
                    Update<ChatDataVO>(result.chatData, currentSubmodel);
                }
                else
                {
                    result.chatData = Deserialize<ChatDataVO>(currentSubmodel);
                }
            }
            else
            {
                result.chatData = null;
            }

            result.OnDeserialize();
        }
        public override object Deserialize(TreeNode model)
        {
            UserFriendData obj = new UserFriendData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, TreeNode model)
        {
            UserFriendData objConst = (UserFriendData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserFriendData result, TreeNode model)
        {
            result.id = model.ExtractInt("id", 0);
            result.online = model.ExtractBool("online", false);
            result.createTime = model.ExtractDouble("createTime", 0.0f);
            result.pending = model.ExtractString("pending", null);
            result.fightId = model.ExtractString("fightId", null);
            var currentSubmodel = model.ExtractNode("userMiniData", null);
            if (currentSubmodel != null)
            {
                if (result.chatData != null)
                {
                    Update<ChatDataVO>(result.chatData, currentSubmodel);
                }
                else
                {
                    result.chatData = Deserialize<ChatDataVO>(currentSubmodel);
                }
            }
            else
            {
                result.chatData = null;
            }

            result.OnDeserialize();
        }


    }
}
