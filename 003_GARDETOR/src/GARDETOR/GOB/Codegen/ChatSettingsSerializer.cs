/*
 * Fills a ChatSettings object from either a LuasrvModel or a TreeNode. Deserialize creates a new
 * instance and Update overwrites an existing one, and both pass to the UpdateInternal overload for
 * the input type. Both mappings read the same seven keys, five as integers and two as strings, and
 * must be changed together.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;


namespace GARDETOR.GOB.Codegen
{
    public sealed class ChatSettingsSerializer : ValueObjectSerializer
    {
        public ChatSettingsSerializer() : base()
        {
        }
        public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var res = new ChatSettings();
            UpdateInternal(res, model);
            return res;
        }
        /// <summary>
        /// The cast needs a ChatSettings, and any other type throws InvalidCastException before any
        /// field is written.
        /// </summary>
        public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var result = (ChatSettings)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Reads each setting from the key of the same name: the integer fields use IntValue and
        /// the two text fields, systemNick and slowmodeMessage, use StringValue. Each assignment is
        /// independent, so their order has no effect.
        /// </summary>
        private void UpdateInternal(ChatSettings result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            result.universalKeepMessages = ElmenexHelpers.GetContainer(model["universalKeepMessages"]).IntValue;
            result.maxLength = ElmenexHelpers.GetContainer(model["maxLength"]).IntValue;
            result.moderator = ElmenexHelpers.GetContainer(model["moderator"]).IntValue;
            result.systemNick = ElmenexHelpers.GetContainer(model["systemNick"]).StringValue;
            result.slowmodeMessage = ElmenexHelpers.GetContainer(model["slowmodeMessage"]).StringValue;
            result.slowmodeTime = ElmenexHelpers.GetContainer(model["slowmodeTime"]).IntValue;
            result.slowmodeLimit = ElmenexHelpers.GetContainer(model["slowmodeLimit"]).IntValue;
        }

        public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var res = new ChatSettings();
            UpdateInternal(res, model);
            return res;
        }
        /// <summary>
        /// Overwrites all seven fields of the given instance in place from a TreeNode.
        /// </summary>
        public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (ChatSettings)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Mirrors the LuasrvModel mapping key for key, except that ExtractInt and ExtractString
        /// take the node and the key name instead of a child node already looked up.
        /// </summary>
        private void UpdateInternal(ChatSettings result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            result.universalKeepMessages = ElmenexHelpers.ExtractInt(model, "universalKeepMessages");
            result.maxLength = ElmenexHelpers.ExtractInt(model, "maxLength");
            result.moderator = ElmenexHelpers.ExtractInt(model, "moderator");
            result.systemNick = ElmenexHelpers.ExtractString(model, "systemNick");
            result.slowmodeMessage = ElmenexHelpers.ExtractString(model, "slowmodeMessage");
            result.slowmodeTime = ElmenexHelpers.ExtractInt(model, "slowmodeTime");
            result.slowmodeLimit = ElmenexHelpers.ExtractInt(model, "slowmodeLimit");
        }
    }
}
