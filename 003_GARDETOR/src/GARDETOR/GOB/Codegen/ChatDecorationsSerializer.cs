/*
 * Fills a ChatDecorations object from server data in one of two shapes. One shape is a
 * LuasrvModel, read by key through ElmenexHelpers.GetContainer; the other is a TreeNode, read
 * through the ElmenexHelpers Extract helpers. Each public entry point passes its input to the
 * private UpdateInternal overload for that input type, so Deserialize and Update share one mapping
 * per shape. Both mappings read the same eighteen keys into the same fields, so a field that is
 * added or renamed must be changed in both. The class adds no fields of its own and only writes
 * into the object it is given or creates.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;


namespace GARDETOR.GOB.Codegen
{
    public sealed class ChatDecorationsSerializer : ValueObjectSerializer
    {
        public ChatDecorationsSerializer() : base()
        {
        }
        /// <summary>
        /// Builds a new ChatDecorations and lets UpdateInternal assign every mapped field, so the
        /// result carries nothing from any earlier object.
        /// </summary>
        public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var res = new ChatDecorations();
            UpdateInternal(res, model);
            return res;
        }
        /// <summary>
        /// Refills an existing instance in place, so every holder of the reference sees the new
        /// values. If obj is not a ChatDecorations, the cast throws InvalidCastException. A null
        /// obj passes the cast but fails with NullReferenceException at the first field assignment.
        /// </summary>
        public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var result = (ChatDecorations)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Copies each field from the key of the same name, and the field's C# type decides whether
        /// IntValue, StringValue or BoolValue is read from the container.
        /// </summary>
        private void UpdateInternal(ChatDecorations result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
            result.prefab = ElmenexHelpers.GetContainer(model["prefab"]).StringValue;
            result.textColor = ElmenexHelpers.GetContainer(model["textColor"]).StringValue;
            result.nickColor = ElmenexHelpers.GetContainer(model["nickColor"]).StringValue;
            result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
            result.pictureAssetWhite = ElmenexHelpers.GetContainer(model["pictureAssetWhite"]).StringValue;
            result.pictureAssetOpenChest = ElmenexHelpers.GetContainer(model["pictureAssetOpenChest"]).StringValue;
            result.pictureAssetOpenChestWhite = ElmenexHelpers.GetContainer(model["pictureAssetOpenChestWhite"]).StringValue;
            result.mailAction = ElmenexHelpers.GetContainer(model["mailAction"]).IntValue;
            // isMailNews is the only boolean in the mapping, so it is the only field read through
            // BoolValue.
            result.isMailNews = ElmenexHelpers.GetContainer(model["isMailNews"]).BoolValue;
            result.mailTitle = ElmenexHelpers.GetContainer(model["mailTitle"]).StringValue;
            result.lobbyAdvert = ElmenexHelpers.GetContainer(model["lobbyAdvert"]).IntValue;
            result.eventId = ElmenexHelpers.GetContainer(model["eventId"]).IntValue;
            result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
            result.storeItemId = ElmenexHelpers.GetContainer(model["storeItemId"]).IntValue;
            result.chestDescription = ElmenexHelpers.GetContainer(model["chestDescription"]).StringValue;
            result.ratingId = ElmenexHelpers.GetContainer(model["ratingId"]).IntValue;
        }

        /// <summary>
        /// This is the TreeNode counterpart of the LuasrvModel Deserialize, and it returns a new
        /// object filled by the TreeNode mapping.
        /// </summary>
        public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var res = new ChatDecorations();
            UpdateInternal(res, model);
            return res;
        }
        public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (ChatDecorations)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Uses the same keys and field order as the LuasrvModel mapping, but takes each value from
        /// ExtractInt, ExtractString or ExtractBool, which receive the node and the key name.
        /// </summary>
        private void UpdateInternal(ChatDecorations result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id");
            result.label = ElmenexHelpers.ExtractString(model, "label");
            result.prefab = ElmenexHelpers.ExtractString(model, "prefab");
            result.textColor = ElmenexHelpers.ExtractString(model, "textColor");
            result.nickColor = ElmenexHelpers.ExtractString(model, "nickColor");
            result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset");
            result.pictureAssetWhite = ElmenexHelpers.ExtractString(model, "pictureAssetWhite");
            result.pictureAssetOpenChest = ElmenexHelpers.ExtractString(model, "pictureAssetOpenChest");
            result.pictureAssetOpenChestWhite = ElmenexHelpers.ExtractString(model, "pictureAssetOpenChestWhite");
            result.mailAction = ElmenexHelpers.ExtractInt(model, "mailAction");
            result.isMailNews = ElmenexHelpers.ExtractBool(model, "isMailNews");
            result.mailTitle = ElmenexHelpers.ExtractString(model, "mailTitle");
            result.lobbyAdvert = ElmenexHelpers.ExtractInt(model, "lobbyAdvert");
            result.eventId = ElmenexHelpers.ExtractInt(model, "eventId");
            result.itemId = ElmenexHelpers.ExtractInt(model, "itemId");
            result.storeItemId = ElmenexHelpers.ExtractInt(model, "storeItemId");
            result.chestDescription = ElmenexHelpers.ExtractString(model, "chestDescription");
            result.ratingId = ElmenexHelpers.ExtractInt(model, "ratingId");
        }
    }
}
