/*
 * Builds and refills PrivateMatchPlayerCD objects from two kinds of parsed input: a LuasrvModel
 * read by field name, and a TreeNode. For each input type, Deserialize creates a fresh object and
 * Update casts an existing one. Both then hand off to the matching UpdateInternal, which copies id
 * as a string and userId and teamId as ints, then calls OnDeserialize.
 */
namespace GARDETOR.GOB.Codegen
{
    public sealed class PrivateMatchPlayerCDSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public PrivateMatchPlayerCDSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // The cast throws InvalidCastException if obj is not a PrivateMatchPlayerCD. Otherwise
            // the object is changed in place, so callers keep their reference.
            var result = (global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).StringValue;
            result.userId = global::ElmenexHelpers.GetContainer( model["userId"] ).IntValue;
            result.teamId = global::ElmenexHelpers.GetContainer( model["teamId"] ).IntValue;
            // Runs only after all three fields are assigned, so the object's hook sees the new
            // values rather than the old ones.
            result.OnDeserialize();
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.GOB.CustomData.PrivateMatchPlayerCD result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            // The TreeNode path reads the same three keys through the Extract helpers instead of
            // the model indexer.
            result.id = global::ElmenexHelpers.ExtractString( model, "id" );
            result.userId = global::ElmenexHelpers.ExtractInt( model, "userId" );
            result.teamId = global::ElmenexHelpers.ExtractInt( model, "teamId" );
            result.OnDeserialize();
        }
    }
}
