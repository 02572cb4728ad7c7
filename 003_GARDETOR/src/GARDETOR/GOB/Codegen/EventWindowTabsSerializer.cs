/*
 * Builds and refreshes EventWindowTabs objects from two input shapes: a LuasrvModel indexed by
 * field name, and a TreeNode. Each Deserialize creates a fresh instance and each Update casts an
 * existing object; both pass it to the UpdateInternal overload for that input, which overwrites
 * the fields it reads. The TreeNode path supplies defaults for absent keys and also fills
 * visibleCondition through the GoBJsTree parser, while the LuasrvModel path reads values directly
 * and leaves visibleCondition as it was.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.AmfSerialization;
using PrideRen.StreamSerialization.AmfSerialization.AmfModel;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using UnityEngine;
using TreeNodeContainerConstants = PrideRen.StreamSerialization.TreeNodeContainer.Constants;

namespace GARDETOR.GOB.Codegen
{
    public sealed class EventWindowTabsSerializer : ValueObjectSerializer
    {

        public EventWindowTabsSerializer()
        {
        }

        public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,int> model)
        {
            var result = new EventWindowTabs();
            UpdateInternal(result, model);
            return result;
        }

        public override void Update(object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,int> model)
        {
            // The direct cast throws InvalidCastException when obj is not an EventWindowTabs, so
            // callers must pass an instance of that type.
            var result = (EventWindowTabs)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Reads each field through its container; visibleCondition is not assigned here, so an
        /// object updated this way keeps its earlier condition.
        /// </summary>
        private void UpdateInternal(EventWindowTabs result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,int> model)
        {

            result.id = (int)ElmenexHelpers.GetContainer(model["id"]).IntValue;

            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;

            result.tabContentAssetName = ElmenexHelpers.GetContainer(model["tabContentAssetName"]).StringValue;

            result.tabAssetName = ElmenexHelpers.GetContainer(model["tabAssetName"]).StringValue;

            result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;

        }

        public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = new EventWindowTabs();
            UpdateInternal(result, model);
            return result;
        }

        public override void Update(object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (EventWindowTabs)obj;
            UpdateInternal(result, model);
        }

        private void UpdateInternal(EventWindowTabs result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {

            // A missing key yields the given default, so an absent id or order becomes 0 and an
            // absent string becomes null.
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);

            result.title = ElmenexHelpers.ExtractString(model, "title", null);

            // The extracted node, or null when the key is missing, goes to the shared GoBJsTree
            // instance to be parsed into the condition.
            result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));

            result.tabContentAssetName = ElmenexHelpers.ExtractString(model, "tabContentAssetName", null);

            result.tabAssetName = ElmenexHelpers.ExtractString(model, "tabAssetName", null);

            result.order = ElmenexHelpers.ExtractInt(model, "order", 0);

        }

    }
}
