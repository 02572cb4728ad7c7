/*
 * Fills a GARDETOR.GOB.TaskTypes object from serialized data: an id, a title and six boolean
 * flags. There are two parallel entry pairs, one reading a LuasrvModel<TreeNode, int> by string
 * key and one reading a TreeNode. Both pairs have the same shape: Deserialize builds a fresh
 * instance, and Update refills one the caller already owns. Each hands off to the UpdateInternal
 * overload for its input type. The two overloads write the same eight fields under the same keys,
 * so a field added to one should be added to the other.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.Amf3;
using PrideRen.StreamSerialization.AmfSerialization.JCAi;
using PrideRen.StreamSerialization.Json;
using PrideRen.StreamSerialization.JsonSerialization.JCAi;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
    public sealed class TaskTypesSerializer : ValueObjectSerializer
    {
        public TaskTypesSerializer() : base()
        {
        }

        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            var resultInstance = new GARDETOR.GOB.TaskTypes();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            // The cast throws InvalidCastException if obj is not a TaskTypes. Every field is then
            // overwritten in place, so references to this object held elsewhere see the new
            // values.
            var resultInstance = (GARDETOR.GOB.TaskTypes)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        private void UpdateInternal(GARDETOR.GOB.TaskTypes result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.isDaily = ElmenexHelpers.GetContainer(model["isDaily"]).BoolValue;
            result.isAlpha = ElmenexHelpers.GetContainer(model["isAlpha"]).BoolValue;
            result.isDailyBonus = ElmenexHelpers.GetContainer(model["isDailyBonus"]).BoolValue;
            result.isStory = ElmenexHelpers.GetContainer(model["isStory"]).BoolValue;
            result.isLineDaily = ElmenexHelpers.GetContainer(model["isLineDaily"]).BoolValue;
            result.isLineWins = ElmenexHelpers.GetContainer(model["isLineWins"]).BoolValue;
        }

        public override object Deserialize(TreeNode model)
        {
            var resultInstance = new GARDETOR.GOB.TaskTypes();
            UpdateInternal(resultInstance, model);
            return resultInstance;
        }

        public override void Update(object obj, TreeNode model)
        {
            var resultInstance = (GARDETOR.GOB.TaskTypes)obj;
            UpdateInternal(resultInstance, model);
            return;
        }

        /// <summary>
        /// Each Extract call gets the key and a third argument that matches the field's type: 0 for
        /// the id, null for the title and false for each flag.
        /// </summary>
        private void UpdateInternal(GARDETOR.GOB.TaskTypes result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
            result.isDaily = ElmenexHelpers.ExtractBool(model, "isDaily", false);
            result.isAlpha = ElmenexHelpers.ExtractBool(model, "isAlpha", false);
            result.isDailyBonus = ElmenexHelpers.ExtractBool(model, "isDailyBonus", false);
            result.isStory = ElmenexHelpers.ExtractBool(model, "isStory", false);
            result.isLineDaily = ElmenexHelpers.ExtractBool(model, "isLineDaily", false);
            result.isLineWins = ElmenexHelpers.ExtractBool(model, "isLineWins", false);
        }
    }
}
