/*
 * Maps configuration tree data onto PartySettings and PartyTypes objects, with one serializer
 * class for each that accepts two input forms: a LuasrvModel indexed by field name, and a plain
 * TreeNode. In both classes, Deserialize builds a fresh object and Update casts an existing one,
 * and both hand it to the private UpdateInternal overload for that input form, so creating and
 * refreshing fill fields the same way. The model overloads read each field's container through
 * GetContainer. The tree overloads use the Extract helpers, passing 0 or false as fallbacks for
 * numbers and flags. The two forms do not read the same fields: only the tree form reads
 * joinCondition and calls PublishAssetName.
 */
namespace GARDETOR
{
    namespace GOB
    {
        namespace Codegen
        {
            /// <summary>
            /// Serializer for PartySettings; it declares no fields of its own, and all of its work
            /// happens in the two UpdateInternal overloads.
            /// </summary>
            public sealed class PartySettingsSerializer : ValueObjectSerializer
            {
                public PartySettingsSerializer()
                {
                }


                /// <summary>
                /// Returns a new PartySettings filled from the model; joinCondition is not read on
                /// this path, so it keeps whatever value the PartySettings constructor gives it.
                /// </summary>
                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PartySettings result = new PartySettings();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // The cast throws InvalidCastException if obj is not a PartySettings, before
                    // any field is written, so a wrong object is never half updated.
                    PartySettings result = (PartySettings)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PartySettings result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Only id, maxMembers and inviteValidity are read here; joinCondition is
                    // skipped, so on Update it keeps its earlier value.
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.maxMembers = ElmenexHelpers.GetContainer(model["maxMembers"]).IntValue;
                    result.inviteValidity = ElmenexHelpers.GetContainer(model["inviteValidity"]).IntValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PartySettings result = new PartySettings();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PartySettings result = (PartySettings)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PartySettings result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    // The trailing 0 on each ExtractInt is the fallback handed to the helper for
                    // that field.
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    // joinCondition is taken as a whole node and parsed by the GoBJsTree instance
                    // returned from Get, instead of being read as a scalar.
                    result.joinCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "joinCondition"));
                    result.maxMembers = ElmenexHelpers.ExtractInt(model, "maxMembers", 0);
                    result.inviteValidity = ElmenexHelpers.ExtractInt(model, "inviteValidity", 0);
                }
            }

            /// <summary>
            /// Serializer for PartyTypes, built on the same Deserialize, Update and UpdateInternal
            /// pattern as PartySettingsSerializer above.
            /// </summary>
            public sealed class PartyTypesSerializer : ValueObjectSerializer
            {
                public PartyTypesSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PartyTypes result = new PartyTypes();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PartyTypes result = (PartyTypes)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PartyTypes result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Nine fields are copied, matching the tree overload field for field: title,
                    // pictureAsset, description and buttonText come from StringValue, and
                    // allowQueue and test come from BoolValue.
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
                    result.maxMembers = ElmenexHelpers.GetContainer(model["maxMembers"]).IntValue;
                    result.allowQueue = ElmenexHelpers.GetContainer(model["allowQueue"]).BoolValue;
                    result.test = ElmenexHelpers.GetContainer(model["test"]).BoolValue;
                    result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
                    result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
                    result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
                    result.buttonText = ElmenexHelpers.GetContainer(model["buttonText"]).StringValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PartyTypes result = new PartyTypes();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PartyTypes result = (PartyTypes)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PartyTypes result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
                    result.maxMembers = ElmenexHelpers.ExtractInt(model, "maxMembers", 0);
                    // Bool fields pass false as their fallback and int fields pass 0; the string
                    // reads pass no fallback.
                    result.allowQueue = ElmenexHelpers.ExtractBool(model, "allowQueue", false);
                    result.test = ElmenexHelpers.ExtractBool(model, "test", false);
                    result.title = ElmenexHelpers.ExtractString(model, "title");
                    result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset");
                    // Called right after pictureAsset is set, so the published name is the one
                    // just read; the model overload makes no such call.
                    PublishAssetName(result.pictureAsset);
                    result.description = ElmenexHelpers.ExtractString(model, "description");
                    result.buttonText = ElmenexHelpers.ExtractString(model, "buttonText");
                }
            }
        }
    }
}
