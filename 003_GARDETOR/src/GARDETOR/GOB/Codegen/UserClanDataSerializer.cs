/*
 * Fills a GARDETOR.GOB.UserClanData object from either a LuasrvModel<TreeNode, int> or a TreeNode.
 * The object holds a clan's scalar fields plus an emblem list, a member map keyed by integer and a
 * string-to-integer attribute map. Deserialize builds a new instance, and Update casts and refills
 * an existing one, each through the UpdateInternal overload for its input type. Each member entry
 * is turned into a ClanMember by the base class's generic Deserialize. Both paths end by calling
 * result.OnDeserialize once every field and collection has been refilled.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.Amf3;
using PrideRen.StreamSerialization.AmfSerialization.JCAi;
using PrideRen.StreamSerialization.Json;
using PrideRen.StreamSerialization.JsonSerialization.JCAi;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class UserClanDataSerializer : ValueObjectSerializer
    {
        public UserClanDataSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.UserClanData();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        /// <summary>
        /// The cast throws InvalidCastException when obj is not a UserClanData. All fields and the
        /// three collections are then refilled on that same object.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = (GARDETOR.GOB.UserClanData)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.UserClanData result, LuasrvModel<TreeNode, int> model)
        {
            result.memberId = ElmenexHelpers.GetContainer(model["memberId"]).IntValue;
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
            // As with the other collections, the existing list is cleared and reused rather than
            // replaced. Outside references stay valid, and a repeated Update does not leave old
            // entries in front of the new ones.
            if(result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }

            if(model["emblems"] != null)
            {
                // Children are walked through Next until null. Null models and entries that
                // IsEmptyOrDefault flags are skipped, so the emblem ids keep chain order.
                for(var node = model["emblems"].Childs; node != null; node = node.Next)
                {
                    var emblem = node.model;
                    if(emblem != null && !ElmenexHelpers.IsEmptyOrDefault(emblem))
                    {
                        result.emblems.Add(emblem.Container.IntValue);
                    }
                }
            }

            result.membersCnt = ElmenexHelpers.GetContainer(model["membersCnt"]).IntValue;
            result.maxMembers = ElmenexHelpers.GetContainer(model["maxMembers"]).IntValue;
            if(result.clanMembersMap != null)
            {
                result.clanMembersMap.Clear();
            }
            else
            {
                result.clanMembersMap = new Dictionary<int, GARDETOR.GOB.ClanMember>();
            }

            // The membersCL key fills clanMembersMap. Each child's Key must parse as an integer,
            // or int.Parse throws FormatException. Because the map is written through the indexer,
            // a later child with the same parsed key, such as "7" and "07", replaces the earlier
            // member rather than failing.
            if(model["membersCL"] != null)
            {
                for(var node = model["membersCL"].Childs; node != null; node = node.Next)
                {
                    var membersCL = node.model;
                    if(membersCL != null && !ElmenexHelpers.IsEmptyOrDefault(membersCL))
                    {
                        result.clanMembersMap[int.Parse(membersCL.Key)] = Deserialize<GARDETOR.GOB.ClanMember>(membersCL);
                    }
                }
            }

            if(result.attrs != null)
            {
                result.attrs.Clear();
            }
            else
            {
                result.attrs = new Dictionary<string, int>();
            }

            // Attribute children keep their string Key and contribute their container's integer.
            // Null or empty children are skipped, and a repeated key keeps the last value.
            if(model["attrs"] != null)
            {
                for(var node = model["attrs"].Childs; node != null; node = node.Next)
                {
                    var attrs = node.model;
                    if(attrs != null && !ElmenexHelpers.IsEmptyOrDefault(attrs))
                    {
                        result.attrs[attrs.Key] = attrs.Container.IntValue;
                    }
                }
            }
            // This runs after all fields and collections are set, so it sees the fully loaded
            // object. Moving it above the collection loops would let it see cleared or empty
            // collections.
            result.OnDeserialize();
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.UserClanData();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.UserClanData)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.UserClanData result, TreeNode model)
        {
            result.memberId = ElmenexHelpers.ExtractInt(model, "memberId", 0);
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.description = ElmenexHelpers.ExtractString(model, "description", null);
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
            result.tag = ElmenexHelpers.ExtractString(model, "tag", null);
            result.emblemTplId = ElmenexHelpers.ExtractInt(model, "emblemTplId", 0);
            result.leaderId = ElmenexHelpers.ExtractInt(model, "leaderId", 0);
            result.rating = ElmenexHelpers.ExtractInt(model, "rating", 0);
            result.minRequestorLevel = ElmenexHelpers.ExtractInt(model, "minRequestorLevel", 0);
            result.minRequestorRating = ElmenexHelpers.ExtractInt(model, "minRequestorRating", 0);
            result.joinMode = ElmenexHelpers.ExtractString(model, "joinMode", null);
            result.selectedCountry = ElmenexHelpers.ExtractString(model, "selectedCountry", null);
            if(result.emblems != null)
            {
                result.emblems.Clear();
            }
            else
            {
                result.emblems = new List<int>();
            }

            // A list is read in index order; otherwise the dictionary's values are added and its
            // keys dropped. No empty-entry skipping applies on this path.
            var emblemsNode = ElmenexHelpers.ExtractNode(model, "emblems", null);
            if(emblemsNode != null)
            {
                var listNode = emblemsNode.ListValue;
                if(listNode != null)
                {
                    for(var i = 0; i < listNode.Count; ++i)
                    {
                        result.emblems.Add(listNode[i].IntValue);
                    }
                }
                else
                {
                    var dicNode = emblemsNode.DictionaryValue;
                    foreach(var pair in dicNode)
                    {
                        result.emblems.Add(pair.Value.IntValue);
                    }
                }
            }

            result.membersCnt = ElmenexHelpers.ExtractInt(model, "membersCnt", 0);
            result.maxMembers = ElmenexHelpers.ExtractInt(model, "maxMembers", 0);
            if(result.clanMembersMap != null)
            {
                result.clanMembersMap.Clear();
            }
            else
            {
                result.clanMembersMap = new Dictionary<int, GARDETOR.GOB.ClanMember>();
            }

            // Here the dictionary form is tried first. Keys are parsed with int.Parse and inserted
            // with Add. A non-numeric key throws FormatException, and two keys that parse to the
            // same number, such as "3" and "03", throw ArgumentException. In the list form the
            // position becomes the key: a list of two members yields keys 0 and 1.
            var membersCLNode = ElmenexHelpers.ExtractNode(model, "membersCL", null);
            if(membersCLNode != null)
            {
                var dicNode = membersCLNode.DictionaryValue;
                if(dicNode != null)
                {
                    foreach(var pair in dicNode)
                    {
                        result.clanMembersMap.Add(int.Parse(pair.Key), Deserialize<GARDETOR.GOB.ClanMember>(pair.Value));
                    }
                }
                else
                {
                    var listNode = membersCLNode.ListValue;
                    for(var i = 0; i < listNode.Count; ++i)
                    {
                        result.clanMembersMap.Add(i, Deserialize<GARDETOR.GOB.ClanMember>(listNode[i]));
                    }
                }
            }

            if(result.attrs != null)
            {
                result.attrs.Clear();
            }
            else
            {
                result.attrs = new Dictionary<string, int>();
            }

            // Dictionary entries keep their keys. In the list form each index is turned into a
            // string key, so a list [5, 9] yields {"0": 5, "1": 9}.
            var attrsNode = ElmenexHelpers.ExtractNode(model, "attrs", null);
            if(attrsNode != null)
            {
                var dicNode = attrsNode.DictionaryValue;
                if(dicNode != null)
                {
                    foreach(var pair in dicNode)
                    {
                        result.attrs.Add(pair.Key, pair.Value.IntValue);
                    }
                }
                else
                {
                    var listNode = attrsNode.ListValue;
                    for(var i = 0; i < listNode.Count; ++i)
                    {
                        result.attrs.Add(i.ToString(), listNode[i].IntValue);
                    }
                }
            }
            // As on the model path, this runs only after the three collections have been rebuilt.
            result.OnDeserialize();
        }
    }
}
