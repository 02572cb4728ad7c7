/*
 * Builds SaleBundles objects from a LuasrvModel or a TreeNode record. Deserialize makes a new
 * object and Update casts and overwrites a given one, each routing to the UpdateInternal overload
 * for its input type. Both paths copy id, title, dailyLimit and canDisable and rebuild the
 * bankPositions list of ints in place. Only the TreeNode path also sets visibleCondition, by
 * handing the visibleCondition node to the GoBJsTree instance for parsing.
 */
using GARDETOR.GOB.JsTree;
using GARDETOR.ResourceSystem.DefaultImplementations;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
    public sealed class SaleBundlesSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public SaleBundlesSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.Profile.SaleBundles.SaleBundles();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // Throws InvalidCastException for any other type of obj.
            var result = (global::GARDETOR.Profile.SaleBundles.SaleBundles) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.SaleBundles.SaleBundles result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).IntValue;
            result.title = global::ElmenexHelpers.GetContainer( model["title"] ).StringValue;
            result.dailyLimit = global::ElmenexHelpers.GetContainer( model["dailyLimit"] ).IntValue;
            result.canDisable = global::ElmenexHelpers.GetContainer( model["canDisable"] ).BoolValue;

            // The list is cleared rather than replaced, so references held elsewhere see the new
            // contents. A null list gets a fresh one, so bankPositions is non-null afterwards.
            if( result.bankPositions != null )
            {
                result.bankPositions.Clear();
            }
            else
            {
                result.bankPositions = new global::System.Collections.Generic.List<int>();
            }

            if( model["bankPositions"] != null )
            {
                // Children come from the Childs/Next chain in order. A null child model, or one
                // that reports IsEmptyOrDefault, is skipped by the ?. comparison, which is false
                // on null.
                for( var child = model["bankPositions"].Childs; child != null; child = child.Next )
                {
                    var item_0 = child.model;
                    if( item_0?.IsEmptyOrDefault() == false )
                    {
                        result.bankPositions.Add( item_0.Container.IntValue );
                    }
                }
            }
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.Profile.SaleBundles.SaleBundles();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.Profile.SaleBundles.SaleBundles) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.SaleBundles.SaleBundles result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            result.id = global::ElmenexHelpers.ExtractInt( model, "id" );
            // visibleCondition is set to whatever ParseAsBlindTree returns for the extracted node.
            // The model path has no such step, so an Update through it leaves visibleCondition as
            // it was.
            result.visibleCondition = global::GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree( global::ElmenexHelpers.ExtractNode( model, "visibleCondition" ) );
            result.title = global::ElmenexHelpers.ExtractString( model, "title" );
            result.dailyLimit = global::ElmenexHelpers.ExtractInt( model, "dailyLimit" );
            result.canDisable = global::ElmenexHelpers.ExtractBool( model, "canDisable" );
            var bankPositionsNode = global::ElmenexHelpers.ExtractNode( model, "bankPositions" );

            if( result.bankPositions != null )
            {
                result.bankPositions.Clear();
            }
            else
            {
                result.bankPositions = new global::System.Collections.Generic.List<int>();
            }

            if( bankPositionsNode != null )
            {
                // A list-shaped node is copied in index order. Otherwise the dictionary's values
                // are taken in the order the dictionary enumerates them and its keys are dropped,
                // so a dictionary holding 3 and 8 yields both as plain list items.
                var bankPositionsList = bankPositionsNode.ListValue;
                if( bankPositionsList != null )
                    for( var i0 = 0; i0 < bankPositionsList.Count; ++i0 )
                    {
                        result.bankPositions.Add( bankPositionsList[ i0 ].IntValue );
                    }
                else
                {
                    var bankPositionsDict = bankPositionsNode.DictionaryValue;
                    foreach( var item_0 in bankPositionsDict )
                    {
                        result.bankPositions.Add( item_0.Value.IntValue );
                    }
                }
            }
        }
    }
}
