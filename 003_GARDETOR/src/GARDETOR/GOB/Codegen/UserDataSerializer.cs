#if UNITY_5_3_OR_NEWER
#define ELMENEX_DEBUG
#endif

using System.Collections.Generic;
using PrideRen;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using GARDETOR.GOB.Codegen;

namespace GARDETOR.GOB.Codegen
{
    public sealed class UserDataSerializer : ValueObjectSerializer
    {
        public UserDataSerializer() : base() { }
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            UserData obj = new UserData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            UserData objConst = (UserData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = model["id"].GetContainer().IntValue;
            result.accountId = model["accountId"].GetContainer().IntValue;
            result.nick = model["nick"].GetContainer().StringValue;
            result.vkId = model["vkId"].GetContainer().StringValue;
            result.fbId = model["fbId"].GetContainer().StringValue;
            result.regLang = model["regLang"].GetContainer().StringValue;
            result.country = model["country"].GetContainer().StringValue;
            result.regCountry = model["regCountry"].GetContainer().StringValue;
            result.regPlatform = model["regPlatform"].GetContainer().StringValue;
            result.regTime = model["regTime"].GetContainer().IntValue;
            result.queueId = model["queueId"].GetContainer().StringValue;
            result.loginTime = model["loginTime"].GetContainer().IntValue;
            result.selectedCountry = model["selectedCountry"].GetContainer().StringValue;
            if (result.flags != null)
            {
                result.flags.Clear();
            }
            else
            {
                result.flags = new Dictionary<string, bool>();
            }

            if(model["flags"] != null)
            {
                var dictNode = model["flags"];
                ChildNode<TreeNode, int> dictChild = dictNode.Childs;
                while (dictChild != null)
                {
                    var tempModel = dictChild.model;
                    if (tempModel != null && !tempModel.IsEmptyOrDefault())
                    {
                        result.flags[tempModel.Key] = tempModel.Container.BoolValue;
                    }
                    dictChild = dictChild.Next;
                }
            }


            if (result.attrs != null)
            {
                result.attrs.Clear();
            }
            else
            {
                result.attrs = new Dictionary<string, int>();
            }

            if(model["attrs"] != null)
            {
                var dictNode = model["attrs"];
                ChildNode<TreeNode, int> dictChild = dictNode.Childs;
                while (dictChild != null)
                {
                    var tempModel = dictChild.model;
                    if (tempModel != null && !tempModel.IsEmptyOrDefault())
                    {
                        result.attrs[tempModel.Key] = tempModel.Container.IntValue;
                    }
                    dictChild = dictChild.Next;
                }
            }

        }
        public override object Deserialize(TreeNode model)
        {
            UserData obj = new UserData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, TreeNode model)
        {
            UserData objConst = (UserData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserData result, TreeNode model)
        {
            result.id = model.ExtractInt("id", 0);
            result.accountId = model.ExtractInt("accountId", 0);
            result.nick = model.ExtractString("nick", null);
            result.vkId = model.ExtractString("vkId", null);
            result.fbId = model.ExtractString("fbId", null);
            result.regLang = model.ExtractString("regLang", null);
            result.country = model.ExtractString("country", null);
            result.regCountry = model.ExtractString("regCountry", null);
            result.regPlatform = model.ExtractString("regPlatform", null);
            result.regTime = model.ExtractInt("regTime", 0);
            result.queueId = model.ExtractString("queueId", null);
            result.loginTime = model.ExtractInt("loginTime", 0);
            result.selectedCountry = model.ExtractString("selectedCountry", null);
            if (result.flags != null)
            {
                result.flags.Clear();
            }
            else
            {
                result.flags = new Dictionary<string, bool>();
            }

            var flagsNode = model.ExtractNode("flags", null);
            if (flagsNode != null)
            {
                if (flagsNode.DictionaryValue != null)
                {
                    foreach (var it in flagsNode.DictionaryValue)
                    {
                        result.flags.Add(it.Key, it.Value.BoolValue);
                    }
                }
                else
                {
                    //it's array parsed to dictionary
                    int index = 0;
                    foreach (var it in flagsNode.ListValue)
                    {
                        result.flags.Add(index.ToString(), it.BoolValue);
                        ++index;
                    }
                }
            }


            if (result.attrs != null)
            {
                result.attrs.Clear();
            }
            else
            {
                result.attrs = new Dictionary<string, int>();
            }

            var attrsNode = model.ExtractNode("attrs", null);
            if (attrsNode != null)
            {
                if (attrsNode.DictionaryValue != null)
                {
                    foreach (var it in attrsNode.DictionaryValue)
                    {
                        result.attrs.Add(it.Key, it.Value.IntValue);
                    }
                }
                else
                {
                    //it's array parsed to dictionary
                    int index = 0;
                    foreach (var it in attrsNode.ListValue)
                    {
                        result.attrs.Add(index.ToString(), it.IntValue);
                        ++index;
                    }
                }
            }

        }


    }
}
