/*
 * Turns a parsed record, given either as a LuasrvModel or as a TreeNode, into a ProfileStatistics
 * object or refreshes one in place. Deserialize allocates and Update casts, and both route to the
 * UpdateInternal overload for that input type. That overload reads six keys: id and order as ints,
 * attr and counterFormat as strings, isItemAttr as a bool and counterFactor as a double. No
 * post-load hook is called after the copy, so the object gets no chance to derive state from the
 * new values.
 */
namespace GARDETOR.GOB.Codegen
{
    public sealed class ProfileStatisticsSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public ProfileStatisticsSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ProfileStatistics();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // Throws InvalidCastException for any other type. Every field is overwritten, so
            // nothing from the earlier load survives a successful Update.
            var result = (global::GARDETOR.Profile.Descriptors.ProfileStatistics) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ProfileStatistics result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).IntValue;
            result.order = global::ElmenexHelpers.GetContainer( model["order"] ).IntValue;
            result.attr = global::ElmenexHelpers.GetContainer( model["attr"] ).StringValue;
            result.isItemAttr = global::ElmenexHelpers.GetContainer( model["isItemAttr"] ).BoolValue;
            // counterFactor is the only field read as a double; the others are int, string or
            // bool.
            result.counterFactor = global::ElmenexHelpers.GetContainer( model["counterFactor"] ).DoubleValue;
            result.counterFormat = global::ElmenexHelpers.GetContainer( model["counterFormat"] ).StringValue;
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.ProfileStatistics();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.Profile.Descriptors.ProfileStatistics) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.ProfileStatistics result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            // Mirrors the model path key for key, using the typed Extract helpers on the TreeNode.
            result.id = global::ElmenexHelpers.ExtractInt( model, "id" );
            result.order = global::ElmenexHelpers.ExtractInt( model, "order" );
            result.attr = global::ElmenexHelpers.ExtractString( model, "attr" );
            result.isItemAttr = global::ElmenexHelpers.ExtractBool( model, "isItemAttr" );
            result.counterFactor = global::ElmenexHelpers.ExtractDouble( model, "counterFactor" );
            result.counterFormat = global::ElmenexHelpers.ExtractString( model, "counterFormat" );
        }
    }
}
