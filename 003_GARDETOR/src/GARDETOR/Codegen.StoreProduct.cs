/*
 * Fills Perks objects (id, title, description and icon) from either a LuasrvModel or a TreeNode.
 * Deserialize creates a new Perks and Update casts an existing one, and both hand it to the
 * UpdateInternal overload for that input form, so creating and refreshing share one field mapping.
 * Only the tree overload passes the icon name to PublishAssetName.
 */
namespace GARDETOR
{
    namespace GOB
    {
        namespace Codegen
        {
            public sealed class PerksSerializer : ValueObjectSerializer
            {
                public PerksSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    Perks result = new Perks();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // The cast throws InvalidCastException if obj is not a Perks.
                    Perks result = (Perks)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    Perks result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Each of the four fields is read through GetContainer under the same key that
                    // the tree overload uses.
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
                    result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
                    result.icon = ElmenexHelpers.GetContainer(model["icon"]).StringValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    Perks result = new Perks();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    Perks result = (Perks)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    Perks result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    result.title = ElmenexHelpers.ExtractString(model, "title");
                    result.description = ElmenexHelpers.ExtractString(model, "description");
                    result.icon = ElmenexHelpers.ExtractString(model, "icon");
                    // Runs after icon is assigned, so the name passed on is whatever ExtractString
                    // just returned for icon.
                    PublishAssetName(result.icon);
                }
            }
        }
    }
}
