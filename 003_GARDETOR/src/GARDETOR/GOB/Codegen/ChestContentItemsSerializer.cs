/*
 * Builds or refreshes a ChestContentItems from either a LuasrvModel tree or a TreeNode, copying
 * its id and title. Each input shape has two public entry points: Deserialize creates a new
 * object, and Update reuses one the caller passes in. Both hand off to the private UpdateInternal
 * for that shape, so each field mapping is written once per input shape.
 */
using System;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.Formats.AmfSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization;

namespace GARDETOR.GOB.Codegen
{
    public sealed class ChestContentItemsSerializer : ValueObjectSerializer
    {
        public ChestContentItemsSerializer() : base()
        {

        }

        public override System.Object Deserialize(LuasrvModel<TreeNode, Int32> model)
        {
            ChestContentItems result = new ChestContentItems();
            UpdateInternal(result, model);
            return result;
        }

        /// <summary>
        /// The passed object must be a ChestContentItems, because any other type makes this cast
        /// throw InvalidCastException.
        /// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, Int32> model)
        {
            ChestContentItems result = (ChestContentItems)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ChestContentItems result, LuasrvModel<TreeNode, Int32> model)
        {
            // Reads each value straight from the container that GetContainer returns for the key,
            // with no fallback value given.
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            
        }

        public override System.Object Deserialize(TreeNode model)
        {
            ChestContentItems result = new ChestContentItems();
            UpdateInternal(result, model);
            return result;
        }

        public override void Update(System.Object obj, TreeNode model)
        {
            ChestContentItems result = (ChestContentItems)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(ChestContentItems result, TreeNode model)
        {
            // Unlike the LuasrvModel path, this path passes 0 and null as the fallback arguments
            // to the extract helpers.
            result.id = ElmenexHelpers.ExtractInt(model, "id", default(Int32));
            result.title = ElmenexHelpers.ExtractString(model, "title", default(String));
            
        }
    }
}
