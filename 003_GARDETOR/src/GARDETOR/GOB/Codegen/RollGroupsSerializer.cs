/*
 * Reads a RollGroups record from either a LuasrvModel or a TreeNode. Deserialize creates a new
 * object, while Update casts and refills a given one, both through the UpdateInternal overload for
 * that input. Besides plain scalar keys, two keys are collections: openCost becomes a list of ints
 * and restItems a map from int to int. The model path steps through a linked chain of child nodes
 * and drops empty ones. The TreeNode path accepts either a list or a dictionary shape and converts
 * between them.
 */
using GARDETOR.ResourceSystem.DefaultImplementations;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Fills RollGroups with the id, the opening money type and cost, the restItems map and four
    /// picture asset names and the chest prefab. When the object already has its collections, they are cleared and
    /// refilled rather than replaced.
    /// </summary>
    public sealed class RollGroupsSerializer : global::PrideRen.StreamSerialization.LuasrvModel.ValueObjectSerializer
    {
        public RollGroupsSerializer()
        {
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.RollGroups();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            // Throws InvalidCastException for any other type of obj.
            var result = (global::GARDETOR.Profile.Descriptors.RollGroups) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.RollGroups result,
            global::PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model )
        {
            result.id = global::ElmenexHelpers.GetContainer( model["id"] ).IntValue;
            result.openMoneyType = global::ElmenexHelpers.GetContainer( model["openMoneyType"] ).IntValue;

            // A null list is replaced with a new one, so after this block openCost is never null,
            // even when the openCost key is absent.
            if( result.openCost != null )
            {
                result.openCost.Clear();
            }
            else
            {
                result.openCost = new global::System.Collections.Generic.List<int>();
            }

            // The null check skips the loop when the indexer gives null, leaving openCost empty.
            // Children are reached through Childs then Next, so they are added in chain order.
            if( model["openCost"] != null )
            {
                for( var child = model["openCost"].Childs; child != null; child = child.Next )
                {
                    var item_0 = child.model;
                    // The ?. makes the comparison false when child.model is null, so null children
                    // and those reporting IsEmptyOrDefault are both skipped. For example, children
                    // 4, (empty), 9 give [4, 9].
                    if( item_0?.IsEmptyOrDefault() == false )
                    {
                        result.openCost.Add( item_0.Container.IntValue );
                    }
                }
            }
            if( result.restItems != null )
            {
                result.restItems.Clear();
            }
            else
            {
                result.restItems = new global::System.Collections.Generic.Dictionary<int, int>();
            }

            if( model["restItems"] != null )
            {
                for( var child = model["restItems"].Childs; child != null; child = child.Next )
                {
                    var item_0 = child.model;
                    if( item_0?.IsEmptyOrDefault() == false )
                    {
                        // Each child's Key is turned into the int key by int.Parse, which throws
                        // FormatException for a non-numeric key. Assigning through the indexer
                        // means a later child with the same parsed key, such as "01" after "1",
                        // overwrites the earlier value.
                        result.restItems[ int.Parse( item_0.Key ) ] = item_0.Container.IntValue;
                    }
                }
            }
            // The asset name strings are read after both collections, so a throw in the collection
            // code leaves them at their old values on an Update.
            result.pictureAsset = global::ElmenexHelpers.GetContainer( model["pictureAsset"] ).StringValue;
            result.pictureAssetWhite = global::ElmenexHelpers.GetContainer( model["pictureAssetWhite"] ).StringValue;
            result.pictureAssetOpenChest = global::ElmenexHelpers.GetContainer( model["pictureAssetOpenChest"] ).StringValue;
            result.pictureAssetOpenChestWhite = global::ElmenexHelpers.GetContainer( model["pictureAssetOpenChestWhite"] ).StringValue;
            result.chestPrefab = global::ElmenexHelpers.GetContainer( model["chestPrefab"] ).StringValue;
        }

        public override object Deserialize( global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = new global::GARDETOR.Profile.Descriptors.RollGroups();
            UpdateInternal( result, model );

            return result;
        }

        public override void Update( object obj, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            var result = (global::GARDETOR.Profile.Descriptors.RollGroups) obj;
            UpdateInternal( result, model );
        }

        private void UpdateInternal( global::GARDETOR.Profile.Descriptors.RollGroups result, global::PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model )
        {
            result.id = global::ElmenexHelpers.ExtractInt( model, "id" );
            result.openMoneyType = global::ElmenexHelpers.ExtractInt( model, "openMoneyType" );
            var openCostNode = global::ElmenexHelpers.ExtractNode( model, "openCost" );

            if( result.openCost != null )
            {
                result.openCost.Clear();
            }
            else
            {
                result.openCost = new global::System.Collections.Generic.List<int>();
            }

            // No IsEmptyOrDefault filter is applied on this path, so every element the node holds
            // is copied.
            if( openCostNode != null )
            {
                // A list-shaped node is copied element by element in index order. If ListValue is
                // null, the node is treated as a dictionary: only its values are kept, in the
                // dictionary's enumeration order, and the keys are dropped.
                var openCostList = openCostNode.ListValue;
                if( openCostList != null )
                    for( var i0 = 0; i0 < openCostList.Count; ++i0 )
                    {
                        result.openCost.Add( openCostList[ i0 ].IntValue );
                    }
                else
                {
                    var openCostDict = openCostNode.DictionaryValue;
                    foreach( var item_0 in openCostDict )
                    {
                        result.openCost.Add( item_0.Value.IntValue );
                    }
                }
            }
            var restItemsNode = global::ElmenexHelpers.ExtractNode( model, "restItems" );

            if( result.restItems != null )
            {
                result.restItems.Clear();
            }
            else
            {
                result.restItems = new global::System.Collections.Generic.Dictionary<int, int>();
            }

            if( restItemsNode != null )
            {
                // Here the dictionary shape is tried first. Each string key is parsed to an int
                // and added with Add, which throws ArgumentException if two keys parse to the same
                // int.
                var restItemsDict = restItemsNode.DictionaryValue;
                if( restItemsDict != null )
                    foreach( var item_0 in restItemsDict )
                    {
                        result.restItems.Add( int.Parse( item_0.Key ), item_0.Value.IntValue );
                    }
                else
                {
                    // A list-shaped node falls back to using positions as keys, so [5, 7] becomes
                    // {0: 5, 1: 7}.
                    var restItemsList = restItemsNode.ListValue;
                    for( var i0 = 0; i0 < restItemsList.Count; ++i0 )
                    {
                        result.restItems.Add( i0, restItemsList[ i0 ].IntValue );
                    }
                }
            }
            result.pictureAsset = global::ElmenexHelpers.ExtractString( model, "pictureAsset" );
            result.pictureAssetWhite = global::ElmenexHelpers.ExtractString( model, "pictureAssetWhite" );
            result.pictureAssetOpenChest = global::ElmenexHelpers.ExtractString( model, "pictureAssetOpenChest" );
            result.pictureAssetOpenChestWhite = global::ElmenexHelpers.ExtractString( model, "pictureAssetOpenChestWhite" );
            result.chestPrefab = global::ElmenexHelpers.ExtractString( model, "chestPrefab" );
        }
    }
}
