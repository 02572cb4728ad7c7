/*
 * Maps a parsed record onto a ReportProblems object, reading id and code as ints and title and
 * label as strings. The LuasrvModel and TreeNode inputs each get a Deserialize that makes a new
 * object and an Update that casts and overwrites an existing one. Both funnel into the
 * UpdateInternal overload for that input type, so the two paths stay field-for-field alike.
 */
namespace GARDETOR.GOB.Codegen
{
    public sealed class ReportProblemsSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public ReportProblemsSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ReportProblems();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // A non-ReportProblems obj makes the cast throw before any field is touched.
            var result = (global::GARDETOR.Profile.Descriptors.ReportProblems) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ReportProblems result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).IntValue;
            result.title = global::ElmenexHelpers.GetContainer( model["title"] ).StringValue;
            // If reading a later key throws, fields assigned before it keep their new values, so
            // an Update can leave the object half-refreshed.
            result.code = global::ElmenexHelpers.GetContainer( model["code"] ).IntValue;
            result.label = global::ElmenexHelpers.GetContainer( model["label"] ).StringValue;
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ReportProblems();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.Profile.Descriptors.ReportProblems) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ReportProblems result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            // Same four keys as the model path, read from the TreeNode by the Extract helpers.
            result.id = global::ElmenexHelpers.ExtractInt( model, "id" );
            result.title = global::ElmenexHelpers.ExtractString( model, "title" );
            result.code = global::ElmenexHelpers.ExtractInt( model, "code" );
            result.label = global::ElmenexHelpers.ExtractString( model, "label" );
        }
    }
}
