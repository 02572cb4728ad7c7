/*
 * Fills a ClanEmblemGroups object from either a LuasrvModel or a TreeNode. Deserialize creates a
 * new instance and Update overwrites an existing one, both through the UpdateInternal overload for
 * the input type. Six keys are read in both shapes, four as integers, one as a string and one as a
 * boolean, and the two mappings must be changed together.
 */
using System;
using UnityEngine;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;


namespace GARDETOR.GOB.Codegen
{
    public sealed class ClanEmblemGroupsSerializer : ValueObjectSerializer
    {
        public ClanEmblemGroupsSerializer() : base()
        {
        }
        public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var res = new ClanEmblemGroups();
            UpdateInternal(res, model);
            return res;
        }
        /// <summary>
        /// The cast needs a ClanEmblemGroups: any other type throws InvalidCastException, and a
        /// null obj fails at the first field write.
        /// </summary>
        public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            var result = (ClanEmblemGroups)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Each field comes from the key of the same name. required is the only boolean and title
        /// the only string, and the other four are read with IntValue.
        /// </summary>
        private void UpdateInternal(ClanEmblemGroups result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, System.Int32> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.required = ElmenexHelpers.GetContainer(model["required"]).BoolValue;
            result.colorForGroup = ElmenexHelpers.GetContainer(model["colorForGroup"]).IntValue;
            result.defaultEmblem = ElmenexHelpers.GetContainer(model["defaultEmblem"]).IntValue;
        }

        public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var res = new ClanEmblemGroups();
            UpdateInternal(res, model);
            return res;
        }
        public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            var result = (ClanEmblemGroups)obj;
            UpdateInternal(result, model);
        }

        /// <summary>
        /// Mirrors the LuasrvModel mapping, using ExtractInt, ExtractString and ExtractBool on the
        /// node with the key name.
        /// </summary>
        private void UpdateInternal(ClanEmblemGroups result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id");
            result.order = ElmenexHelpers.ExtractInt(model, "order");
            result.title = ElmenexHelpers.ExtractString(model, "title");
            result.required = ElmenexHelpers.ExtractBool(model, "required");
            result.colorForGroup = ElmenexHelpers.ExtractInt(model, "colorForGroup");
            result.defaultEmblem = ElmenexHelpers.ExtractInt(model, "defaultEmblem");
        }
    }
}
