/*
 * Three serializers fill PlatformAchievements, PlayItem and PresetCollagePic objects from either a
 * LuasrvModel or a TreeNode. In each class, Deserialize creates a new object and Update casts a
 * given one, and both pass it to the private UpdateInternal overload for that input form, which
 * copies scalar fields under fixed keys. PlayItem differs from the other two: its C# fields use
 * different names from the source keys, and three of them come from a nested thumbnail node. None
 * of these classes publishes asset names or builds collections.
 */
namespace GARDETOR
{
    namespace GOB
    {
        namespace Codegen
        {
            /// <summary>
            /// Serializer for PlatformAchievements; its five scalar fields are read the same way in
            /// both overloads.
            /// </summary>
            public sealed class PlatformAchievementsSerializer : ValueObjectSerializer
            {
                public PlatformAchievementsSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PlatformAchievements result = new PlatformAchievements();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Throws InvalidCastException if obj is not a PlatformAchievements.
                    PlatformAchievements result = (PlatformAchievements)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PlatformAchievements result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
                    // bundle is read as a single string here, not as a collection.
                    result.bundle = ElmenexHelpers.GetContainer(model["bundle"]).StringValue;
                    result.taskId = ElmenexHelpers.GetContainer(model["taskId"]).IntValue;
                    result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PlatformAchievements result = new PlatformAchievements();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PlatformAchievements result = (PlatformAchievements)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PlatformAchievements result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    // The integer fields pass 0 as their fallback, while title and bundle pass
                    // none.
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    result.title = ElmenexHelpers.ExtractString(model, "title");
                    result.bundle = ElmenexHelpers.ExtractString(model, "bundle");
                    result.taskId = ElmenexHelpers.ExtractInt(model, "taskId", 0);
                    result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
                }
            }

            /// <summary>
            /// Serializer for PlayItem; its field names differ from the source keys, so a change on
            /// either side has to be matched by hand in both overloads.
            /// </summary>
            public sealed class PlayItemSerializer : ValueObjectSerializer
            {
                public PlayItemSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PlayItem result = new PlayItem();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Throws InvalidCastException if obj is not a PlayItem.
                    PlayItem result = (PlayItem)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PlayItem result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Key mapping: title goes to Title, channelTitle goes to Channel, and the
                    // source's id goes to VideoId, read as a string rather than the int that id is
                    // in the other serializers.
                    result.Title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
                    result.Channel = ElmenexHelpers.GetContainer(model["channelTitle"]).StringValue;
                    result.VideoId = ElmenexHelpers.GetContainer(model["id"]).StringValue;
                    // The thumbnail values come from chained indexing into the nested model:
                    // model["thumbnail"] first, then "url", "width" or "height".
                    result.Url = ElmenexHelpers.GetContainer(model["thumbnail"]["url"]).StringValue;
                    result.Width = ElmenexHelpers.GetContainer(model["thumbnail"]["width"]).IntValue;
                    // The source key height is stored in the field spelled Heigth.
                    result.Heigth = ElmenexHelpers.GetContainer(model["thumbnail"]["height"]).IntValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PlayItem result = new PlayItem();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    // Throws InvalidCastException if obj is not a PlayItem.
                    PlayItem result = (PlayItem)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PlayItem result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.Title = ElmenexHelpers.ExtractString(model, "title");
                    result.Channel = ElmenexHelpers.ExtractString(model, "channelTitle");
                    result.VideoId = ElmenexHelpers.ExtractString(model, "id");
                    // ExtractNodeSafe is called once for each thumbnail field, three times in all,
                    // and each result is the node handed to the next Extract call.
                    result.Url = ElmenexHelpers.ExtractString(ElmenexHelpers.ExtractNodeSafe(model, "thumbnail"), "url");
                    result.Width = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "thumbnail"), "width", 0);
                    result.Heigth = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "thumbnail"), "height", 0);
                }
            }

            /// <summary>
            /// Serializer for PresetCollagePic; all seven fields are copied one to one, six as ints
            /// and collagePictureSizeName as a string.
            /// </summary>
            public sealed class PresetCollagePicSerializer : ValueObjectSerializer
            {
                public PresetCollagePicSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PresetCollagePic result = new PresetCollagePic();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Throws InvalidCastException if obj is not a PresetCollagePic.
                    PresetCollagePic result = (PresetCollagePic)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PresetCollagePic result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.width = ElmenexHelpers.GetContainer(model["width"]).IntValue;
                    result.height = ElmenexHelpers.GetContainer(model["height"]).IntValue;
                    result.padding = ElmenexHelpers.GetContainer(model["padding"]).IntValue;
                    result.collagePictureSizeName = ElmenexHelpers.GetContainer(model["collagePictureSizeName"]).StringValue;
                    result.verticalShift = ElmenexHelpers.GetContainer(model["verticalShift"]).IntValue;
                    result.topWidgetVerticalOffset = ElmenexHelpers.GetContainer(model["topWidgetVerticalOffset"]).IntValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PresetCollagePic result = new PresetCollagePic();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PresetCollagePic result = (PresetCollagePic)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PresetCollagePic result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    // In the tree form, width, height, padding, verticalShift and
                    // topWidgetVerticalOffset all fall back to 0.
                    result.width = ElmenexHelpers.ExtractInt(model, "width", 0);
                    result.height = ElmenexHelpers.ExtractInt(model, "height", 0);
                    result.padding = ElmenexHelpers.ExtractInt(model, "padding", 0);
                    result.collagePictureSizeName = ElmenexHelpers.ExtractString(model, "collagePictureSizeName");
                    result.verticalShift = ElmenexHelpers.ExtractInt(model, "verticalShift", 0);
                    result.topWidgetVerticalOffset = ElmenexHelpers.ExtractInt(model, "topWidgetVerticalOffset", 0);
                }
            }
        }
    }
}
