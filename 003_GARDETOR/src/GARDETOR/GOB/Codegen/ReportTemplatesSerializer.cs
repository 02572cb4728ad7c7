/*
 * Fills ReportTemplates objects from a LuasrvModel or a TreeNode record. For each input type,
 * Deserialize allocates a new object and Update casts the given one. Both delegate to one
 * UpdateInternal that copies six keys: id, problem and title as ints, subject as a string, and
 * error and defaultTpl as bools. Update writes into the caller's object, so its identity is kept
 * across reloads.
 */
namespace GARDETOR.GOB.Codegen
{
    public sealed class ReportTemplatesSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public ReportTemplatesSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ReportTemplates();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // Throws InvalidCastException if obj is not a ReportTemplates; nothing is read from
            // model in that case.
            var result = (global::GARDETOR.Profile.Descriptors.ReportTemplates) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ReportTemplates result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).IntValue;
            result.problem = global::ElmenexHelpers.GetContainer( model["problem"] ).IntValue;
            result.subject = global::ElmenexHelpers.GetContainer( model["subject"] ).StringValue;
            // title is read as an int here, not as a string like subject. The TreeNode path does
            // the same, so changing one means changing both.
            result.title = global::ElmenexHelpers.GetContainer( model["title"] ).IntValue;
            result.error = global::ElmenexHelpers.GetContainer( model["error"] ).BoolValue;
            result.defaultTpl = global::ElmenexHelpers.GetContainer( model["defaultTpl"] ).BoolValue;
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ReportTemplates();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.Profile.Descriptors.ReportTemplates) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ReportTemplates result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            // Keys and types match the model path one for one. A field added to one UpdateInternal
            // must be added to the other, or the two inputs will disagree.
            result.id = global::ElmenexHelpers.ExtractInt( model, "id" );
            result.problem = global::ElmenexHelpers.ExtractInt( model, "problem" );
            result.subject = global::ElmenexHelpers.ExtractString( model, "subject" );
            result.title = global::ElmenexHelpers.ExtractInt( model, "title" );
            result.error = global::ElmenexHelpers.ExtractBool( model, "error" );
            result.defaultTpl = global::ElmenexHelpers.ExtractBool( model, "defaultTpl" );
        }
    }
}
