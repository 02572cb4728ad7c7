/*
 * Fills the nested UserTaskData.GoalData type from a LuasrvModel<TreeNode, int> or a TreeNode. It
 * copies id, count and reached directly and takes tplId from a nested tpl node. Deserialize
 * creates a new GoalData and Update casts and refills an existing one, and both go through the
 * matching UpdateInternal overload.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

#pragma warning disable 108, 114, 618, 0414

namespace GARDETOR.GOB.Codegen
{
    #region Serializers

    public sealed class GoalDataSerializer : ValueObjectSerializer
    {
        public GoalDataSerializer()
        {
        }


        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            UserTaskData.GoalData o = new UserTaskData.GoalData();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException for another type. Otherwise the given GoalData is
        /// refilled in place.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (UserTaskData.GoalData)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(UserTaskData.GoalData result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            // count is kept as a double, not narrowed to an int.
            result.count = ElmenexHelpers.GetContainer(model["count"]).DoubleValue;
            result.reached = ElmenexHelpers.GetContainer(model["reached"]).BoolValue;
            // Only the id inside the nested tpl node is kept, as tplId; without tpl it is 0. The
            // rest of tpl is not read.
            result.tplId = ElmenexHelpers.GetContainer(model["tpl"]?["id"]).IntValue;

        }

        public override object Deserialize(TreeNode model)
        {
            UserTaskData.GoalData o = new UserTaskData.GoalData();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (UserTaskData.GoalData)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(UserTaskData.GoalData result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.count = ElmenexHelpers.ExtractDouble(model, "count", 0);
            result.reached = ElmenexHelpers.ExtractBool(model, "reached", false);
            // tplId reads id from the tpl node returned by ExtractNodeSafe, passing 0 as the
            // fallback argument.
            result.tplId = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "tpl"), "id", 0);
        }
    }

    #endregion
}
