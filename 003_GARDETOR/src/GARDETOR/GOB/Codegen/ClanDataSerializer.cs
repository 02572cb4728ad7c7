/*
 * Fills a ClanData object from either a LuasrvModel or a TreeNode: scalar clan fields, an emblem
 * id list, a member map keyed by integer id and a map of string keys to integers named attrs.
 * Deserialize creates a new object and Update refills an existing one, both through the
 * UpdateInternal overload for the input type. Each collection is cleared and reused when it is not
 * null, so outside references to it stay valid across updates. Member entries go to the base
 * class's generic Deserialize<ClanMember>, and each update ends with result.OnDeserialize() once
 * all fields are set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideRen;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;


namespace GARDETOR.GOB.Codegen
{
    public sealed class ClanDataSerializer : ValueObjectSerializer
    {
        public ClanDataSerializer() : base()
        {
        }
        public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var res = new ClanData();
            UpdateInternal(res, model);
            return res;
        }
        /// <summary>
        /// obj must be a ClanData, or the cast throws InvalidCastException. Collections are cleared
        /// first, so entries missing from the new model do not survive the update.
        /// </summary>
        public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var result = (ClanData)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ClanData result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.tag = ElmenexHelpers.GetContainer(model["tag"]).StringValue;
            result.emblemTplId = ElmenexHelpers.GetContainer(model["emblemTplId"]).IntValue;
            result.leaderId = ElmenexHelpers.GetContainer(model["leaderId"]).IntValue;
            result.rating = ElmenexHelpers.GetContainer(model["rating"]).IntValue;
            result.minRequestorLevel = ElmenexHelpers.GetContainer(model["minRequestorLevel"]).IntValue;
            result.minRequestorRating = ElmenexHelpers.GetContainer(model["minRequestorRating"]).IntValue;
            result.joinMode = ElmenexHelpers.GetContainer(model["joinMode"]).StringValue;
            result.selectedCountry = ElmenexHelpers.GetContainer(model["selectedCountry"]).StringValue;
            if (result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }
            // Emblems come from the linked children of the emblems node, skipping null children
            // and those IsEmptyOrDefault reports. A missing key leaves the list empty.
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
            result.membersCnt = ElmenexHelpers.GetContainer(model["membersCnt"]).IntValue;
            result.maxMembers = ElmenexHelpers.GetContainer(model["maxMembers"]).IntValue;
            if (result.clanMembersMap != null)
            {
                result.clanMembersMap.Clear();
            }
            else
            {
                result.clanMembersMap = new Dictionary<int, ClanMember>();
            }
            // Each child of membersCL that is kept becomes one member, and its key must parse as
            // an Int32, or Int32.Parse throws FormatException and the update stops partway.
            // Assignment goes through the indexer, so two keys that parse to the same number, such
            // as "7" and "07", leave only the later member.
            if (model["membersCL"] != null)
            {
                for (var i = model["membersCL"].Childs; i != null; i = i.Next)
                {
                    var item = i.model;
                    if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
                    {
                        result.clanMembersMap[Int32.Parse(item.Key)] = Deserialize<ClanMember>(item);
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
            // Each kept child of attrs stores its IntValue under its string key, unchanged.
            // Children are skipped by the same null and IsEmptyOrDefault check as the other
            // collections.
            if (model["attrs"] != null)
            {
                for (var j = model["attrs"].Childs; j != null; j = j.Next)
                {
                    var item = j.model;
                    if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
                    {
                        result.attrs[item.Key] = item.Container.IntValue;
                    }
                }
            }
            // OnDeserialize runs after every field and collection is set, so it sees the complete
            // updated state. It is reached only if no read or parse above threw.
            result.OnDeserialize();
        }

        public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var res = new ClanData();
            UpdateInternal(res, model);
            return res;
        }
        public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (ClanData)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Uses the same keys as the LuasrvModel mapping, but the collections here are not filtered
        /// through IsEmptyOrDefault, and every element is taken.
        /// </summary>
        private void UpdateInternal(ClanData result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id");
            result.description = ElmenexHelpers.ExtractString(model, "description");
            result.title = ElmenexHelpers.ExtractString(model, "title");
            result.tag = ElmenexHelpers.ExtractString(model, "tag");
            result.emblemTplId = ElmenexHelpers.ExtractInt(model, "emblemTplId");
            result.leaderId = ElmenexHelpers.ExtractInt(model, "leaderId");
            result.rating = ElmenexHelpers.ExtractInt(model, "rating");
            result.minRequestorLevel = ElmenexHelpers.ExtractInt(model, "minRequestorLevel");
            result.minRequestorRating = ElmenexHelpers.ExtractInt(model, "minRequestorRating");
            result.joinMode = ElmenexHelpers.ExtractString(model, "joinMode");
            result.selectedCountry = ElmenexHelpers.ExtractString(model, "selectedCountry");
            if (result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }
            // emblems is taken from the list value first. When the list is null, this path expects
            // a dictionary and takes its values in enumeration order.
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
            result.membersCnt = ElmenexHelpers.ExtractInt(model, "membersCnt");
            result.maxMembers = ElmenexHelpers.ExtractInt(model, "maxMembers");
            if (result.clanMembersMap != null)
            {
                result.clanMembersMap.Clear();
            }
            else
            {
                result.clanMembersMap = new Dictionary<int, ClanMember>();
            }
            // membersCL is read as a dictionary first, with its keys parsed by Int32.Parse. If it
            // comes as a list, each list index becomes the member key, so three members get keys
            // 0, 1 and 2. Dictionary.Add is used here, so two keys that parse to the same number
            // throw ArgumentException instead of overwriting as the LuasrvModel path does.
            var membersCL = ElmenexHelpers.ExtractNode(model, "membersCL");
            if (membersCL != null)
            {
                var membersCLDict = membersCL.DictionaryValue;
                if (membersCLDict != null)
                {
                    foreach (var i in membersCLDict)
                    {
                        result.clanMembersMap.Add(Int32.Parse(i.Key), Deserialize<ClanMember>(i.Value));
                    }
                }
                else
                {
                    System.Collections.Generic.List<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode> membersCLLost = membersCL.ListValue;
                    for (var i = 0; i < membersCLLost.Count; i++)
                    {
                        result.clanMembersMap.Add(i, Deserialize<ClanMember>(membersCLLost[i]));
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
            // attrs prefers a dictionary and copies its keys unchanged. The list fallback turns
            // each index into a string key, so values [5, 9] become {"0": 5, "1": 9}.
            var attrs = ElmenexHelpers.ExtractNode(model, "attrs");
            if (attrs != null)
            {
                var attrsDict = attrs.DictionaryValue;
                if (attrsDict != null)
                {
                    foreach (var i in attrsDict)
                    {
                        result.attrs.Add(i.Key, i.Value.IntValue);
                    }
                }
                else
                {
                    var attrsList = attrs.ListValue;
                    for (var i = 0; i < attrsList.Count; i++)
                    {
                        result.attrs.Add(i.ToString(), attrsList[i].IntValue);
                    }
                }
            }
            result.OnDeserialize();
        }
    }
}
