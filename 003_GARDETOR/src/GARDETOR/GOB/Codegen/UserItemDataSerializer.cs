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
    public sealed class UserItemDataSerializer : ValueObjectSerializer
    {
        public UserItemDataSerializer() : base() { }
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            UserItemData obj = new UserItemData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            UserItemData objConst = (UserItemData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserItemData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = model["id"].GetContainer().StringValue;
            result.createTime = model["createTime"].GetContainer().DoubleValue;
            result.expireTime = model["expireTime"].GetContainer().DoubleValue;
            if (result.tpl != null)
            {
                result.tpl.Clear();
            }
            else
            {
                result.tpl = new Dictionary<string, int>();
            }

            if(model["tpl"] != null)
            {
                var dictNode = model["tpl"];
                ChildNode<TreeNode, int> dictChild = dictNode.Childs;
                while (dictChild != null)
                {
                    var tempModel = dictChild.model;
                    if (tempModel != null && !tempModel.IsEmptyOrDefault())
                    {
                        result.tpl[tempModel.Key] = tempModel.Container.IntValue;
                    }
                    dictChild = dictChild.Next;
                }
            }


            if (result.place != null)
            {
                result.place.Clear();
            }
            else
            {
                result.place = new Dictionary<string, int>();
            }

            if(model["place"] != null)
            {
                var dictNode = model["place"];
                ChildNode<TreeNode, int> dictChild = dictNode.Childs;
                while (dictChild != null)
                {
                    var tempModel = dictChild.model;
                    if (tempModel != null && !tempModel.IsEmptyOrDefault())
                    {
                        result.place[tempModel.Key] = tempModel.Container.IntValue;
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


            if (result.skins != null)
            {
                result.skins.Clear();
            }
            else
            {
                result.skins = new Dictionary<int, double>();
            }

            if(model["skins"] != null)
            {
                var dictNode = model["skins"];
                ChildNode<TreeNode, int> dictChild = dictNode.Childs;
                while (dictChild != null)
                {
                    var tempModel = dictChild.model;
                    if (tempModel != null && !tempModel.IsEmptyOrDefault())
                    {
                        result.skins[int.Parse(tempModel.Key)] = (double)tempModel.Container.DoubleValue;
                    }
                    dictChild = dictChild.Next;
                }
            }

            result.skinId = model["skinId"].GetContainer().IntValue;
            //implicit properties
            result.itemTplId = model["tpl"]["id"].GetContainer().IntValue;
        }
        public override object Deserialize(TreeNode model)
        {
            UserItemData obj = new UserItemData();
            UpdateInternal(obj, model);
            return obj;
        }
        public override void Update(object obj, TreeNode model)
        {
            UserItemData objConst = (UserItemData)obj;
            UpdateInternal(objConst, model);
        }
        private void UpdateInternal(UserItemData result, TreeNode model)
        {
            result.id = model.ExtractString("id", null);
            result.createTime = model.ExtractDouble("createTime", 0.0f);
            result.expireTime = model.ExtractDouble("expireTime", 0.0f);
            if (result.tpl != null)
            {
                result.tpl.Clear();
            }
            else
            {
                result.tpl = new Dictionary<string, int>();
            }

            var tplNode = model.ExtractNode("tpl", null);
            if (tplNode != null)
            {
                if (tplNode.DictionaryValue != null)
                {
                    foreach (var it in tplNode.DictionaryValue)
                    {
                        result.tpl.Add(it.Key, it.Value.IntValue);
                    }
                }
                else
                {
                    //it's array parsed to dictionary
                    int index = 0;
                    foreach (var it in tplNode.ListValue)
                    {
                        result.tpl.Add(index.ToString(), it.IntValue);
                        ++index;
                    }
                }
            }


            if (result.place != null)
            {
                result.place.Clear();
            }
            else
            {
                result.place = new Dictionary<string, int>();
            }

            var placeNode = model.ExtractNode("place", null);
            if (placeNode != null)
            {
                if (placeNode.DictionaryValue != null)
                {
                    foreach (var it in placeNode.DictionaryValue)
                    {
                        result.place.Add(it.Key, it.Value.IntValue);
                    }
                }
                else
                {
                    //it's array parsed to dictionary
                    int index = 0;
                    foreach (var it in placeNode.ListValue)
                    {
                        result.place.Add(index.ToString(), it.IntValue);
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


            if (result.skins != null)
            {
                result.skins.Clear();
            }
            else
            {
                result.skins = new Dictionary<int, double>();
            }

            var skinsNode = model.ExtractNode("skins", null);
            if (skinsNode != null)
            {
                if (skinsNode.DictionaryValue != null)
                {
                    foreach (var it in skinsNode.DictionaryValue)
                    {
                        result.skins.Add(int.Parse(it.Key), it.Value.DoubleValue);
                    }
                }
                else
                {
                    //it's array parsed to dictionary
                    int index = 0;
                    foreach (var it in skinsNode.ListValue)
                    {
                        result.skins.Add(index, it.DoubleValue);
                        ++index;
                    }
                }
            }

            result.skinId = model.ExtractInt("skinId", 0);
            //implicit properties
            result.itemTplId = model.ExtractNodeSafe("tpl").ExtractInt("id", 0);
        }


    }
}
