/*
 * Fills a ClanChatDataVO from either a LuasrvModel or a TreeNode: three scalar fields, the clan id
 * and an integer emblems list. Deserialize creates a new object and Update refills an existing
 * one, both through the UpdateInternal overload for the input type. The emblems list is cleared
 * and reused rather than replaced, so a reference taken before Update sees the new contents. In
 * both mappings the server key "id" lands in the clanId field.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;


namespace GARDETOR.GOB.Codegen
{
    public sealed class ClanChatDataVOSerializer : ValueObjectSerializer
    {
        public ClanChatDataVOSerializer() : base()
        {
        }
        public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var res = new ClanChatDataVO();
            UpdateInternal(res, model);
            return res;
        }
        public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var result = (ClanChatDataVO)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ClanChatDataVO result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            result.emblemTplId = ElmenexHelpers.GetContainer(model["emblemTplId"]).IntValue;
            // Reusing the existing list keeps outside references to it valid, and a new list is
            // made only when the field is null.
            if (result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }
            // A missing emblems key leaves the list empty. Otherwise its children are walked as a
            // linked chain through Childs and Next, and children that are null or that
            // IsEmptyOrDefault reports are skipped. For children 3, x and 7, where
            // IsEmptyOrDefault reports x, the list becomes [3, 7].
            if (model["emblems"] != null)
            {
                for (var i = model["emblems"].Childs; i != null; i = i.Next)
                {
                    var item = i.model;
                    if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
                    {
                        result.emblems.Add(item.Container.IntValue);
                    }
                }
            }
            // The payload's id key fills clanId, not a field named id.
            result.clanId = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.tag = ElmenexHelpers.GetContainer(model["tag"]).StringValue;
        }

        public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var res = new ClanChatDataVO();
            UpdateInternal(res, model);
            return res;
        }
        public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (ClanChatDataVO)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ClanChatDataVO result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            result.emblemTplId = ElmenexHelpers.ExtractInt(model, "emblemTplId");
            if (result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }
            // In the TreeNode shape, emblems may come as a list or as a dictionary. The list is
            // preferred, and the dictionary fallback keeps only the values, in enumeration order,
            // and drops the keys. This path has no empty or default filter, so every element is
            // added.
            var emblems = ElmenexHelpers.ExtractNode(model, "emblems");
            if (emblems != null)
            {
                var emblemsList = emblems.ListValue;
                if (emblemsList != null)
                {
                    for (var i = 0; i < emblemsList.Count; i++)
                    {
                        result.emblems.Add(emblemsList[i].IntValue);
                    }
                }
                else
                {
                    var emblemsDict = emblems.DictionaryValue;
                    foreach (var i in emblemsDict)
                    {
                        result.emblems.Add(i.Value.IntValue);
                    }
                }
            }
            result.clanId = ElmenexHelpers.ExtractInt(model, "id");
            result.title = ElmenexHelpers.ExtractString(model, "title");
            result.tag = ElmenexHelpers.ExtractString(model, "tag");
        }
    }
}
