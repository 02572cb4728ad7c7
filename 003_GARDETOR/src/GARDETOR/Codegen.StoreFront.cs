/*
 * Fills PaymentPositions objects, which are store entries with titles, a price, display flags,
 * asset names and two keyed collections, from either a LuasrvModel or a TreeNode. Deserialize
 * creates a new PaymentPositions and Update casts an existing one; both pass it to the
 * UpdateInternal overload for that input form. That overload writes the scalar fields in a fixed
 * order and rebuilds bundles and itemIds. Each collection is cleared in place if it already
 * exists, or created if it is null, before it is refilled, so a repeated Update replaces entries
 * rather than merging them. Only the tree overload parses visibleCondition through GoBJsTree and
 * publishes imageBgAssetName and bgAssetName.
 */
namespace GARDETOR
{
    namespace GOB
    {
        namespace Codegen
        {
            /// <summary>
            /// Serializer for PaymentPositions; it declares no fields, and all of its work happens
            /// in the two UpdateInternal overloads.
            /// </summary>
            public sealed class PaymentPositionsSerializer : ValueObjectSerializer
            {
                public PaymentPositionsSerializer()
                {
                }


                public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    PaymentPositions result = new PaymentPositions();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    // Throws InvalidCastException for any object that is not a PaymentPositions.
                    PaymentPositions result = (PaymentPositions)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PaymentPositions result,
                    PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
                {
                    result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
                    result.titleDiscount = ElmenexHelpers.GetContainer(model["titleDiscount"]).StringValue;
                    result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
                    result.storeTitle = ElmenexHelpers.GetContainer(model["storeTitle"]).StringValue;
                    // Clearing keeps the same dictionary instance, so code holding a reference to
                    // bundles sees the new contents; without this step, entries from an earlier
                    // Update would remain beside the new ones.
                    if (result.bundles != null)
                    {
                        result.bundles.Clear();
                    }
                    else
                    {
                        result.bundles = new System.Collections.Generic.Dictionary<string, string>();
                    }
                    // The loop runs only when the model has a bundles entry; without one, bundles
                    // ends up empty rather than null.
                    if (model["bundles"] != null)
                    {
                        // Walks the children as a linked list through Next, skipping null children
                        // and those that IsEmptyOrDefault flags, and stores each value under its
                        // own key; the indexer overwrites, so a repeated key keeps the last value.
                        for (var it = model["bundles"].Childs; it != null; it = it.Next)
                        {
                            if (it.model != null && !ElmenexHelpers.IsEmptyOrDefault(it.model))
                            {
                                result.bundles[it.model.Key] = it.model.Container.StringValue;

                            }
                        }
                    }
                    // Unlike the tree overload, no visibleCondition is read between price and
                    // order, so on Update it keeps its previous value.
                    result.price = ElmenexHelpers.GetContainer(model["price"]).IntValue;
                    result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
                    result.smallShopCase = ElmenexHelpers.GetContainer(model["smallShopCase"]).BoolValue;
                    result.salePromoText = ElmenexHelpers.GetContainer(model["salePromoText"]).StringValue;
                    result.imageBgAssetName = ElmenexHelpers.GetContainer(model["imageBgAssetName"]).StringValue;
                    result.bestDeal = ElmenexHelpers.GetContainer(model["bestDeal"]).BoolValue;
                    result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
                    result.descriptionList = ElmenexHelpers.GetContainer(model["descriptionList"]).StringValue;
                    result.variationId = ElmenexHelpers.GetContainer(model["variationId"]).IntValue;
                    result.buttonText = ElmenexHelpers.GetContainer(model["buttonText"]).StringValue;
                    result.bestInBank = ElmenexHelpers.GetContainer(model["bestInBank"]).BoolValue;
                    result.numericColorText = ElmenexHelpers.GetContainer(model["numericColorText"]).StringValue;
                    if (result.itemIds != null)
                    {
                        result.itemIds.Clear();
                    }
                    else
                    {
                        result.itemIds = new System.Collections.Generic.Dictionary<int, int>();
                    }
                    if (model["itemIds"] != null)
                    {
                        for (var it = model["itemIds"].Childs; it != null; it = it.Next)
                        {
                            if (it.model != null && !ElmenexHelpers.IsEmptyOrDefault(it.model))
                            {
                                // Keys must be integer text: key "12" with value 3 gives
                                // itemIds[12] = 3, and keys "1" and "01" both map to 1, with the
                                // last one kept. A key such as "a" makes int.Parse throw
                                // FormatException; the fields above have already been written by
                                // then, while bgAssetName and the fields after it keep their old
                                // values.
                                result.itemIds[int.Parse(it.model.Key)] = it.model.Container.IntValue;

                            }
                        }
                    }
                    result.bgAssetName = ElmenexHelpers.GetContainer(model["bgAssetName"]).StringValue;
                    result.backgroundColor = ElmenexHelpers.GetContainer(model["backgroundColor"]).StringValue;
                    result.timerBuff = ElmenexHelpers.GetContainer(model["timerBuff"]).IntValue;
                    result.hideInBank = ElmenexHelpers.GetContainer(model["hideInBank"]).BoolValue;
                    result.hideInOffers = ElmenexHelpers.GetContainer(model["hideInOffers"]).BoolValue;
                    result.descriptionPercent = ElmenexHelpers.GetContainer(model["descriptionPercent"]).StringValue;
                    result.offerCollageLink = ElmenexHelpers.GetContainer(model["offerCollageLink"]).IntValue;
                    result.promotionInApp = ElmenexHelpers.GetContainer(model["promotionInApp"]).BoolValue;
                    result.storeGroupId = ElmenexHelpers.GetContainer(model["storeGroupId"]).IntValue;
                }

                public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PaymentPositions result = new PaymentPositions();
                    this.UpdateInternal(result, model);
                    return result;
                }

                public override void Update(
                    object obj,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    PaymentPositions result = (PaymentPositions)obj;
                    this.UpdateInternal(result, model);
                }

                private void UpdateInternal(
                    PaymentPositions result,
                    PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
                {
                    result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
                    result.titleDiscount = ElmenexHelpers.ExtractString(model, "titleDiscount");
                    result.title = ElmenexHelpers.ExtractString(model, "title");
                    result.storeTitle = ElmenexHelpers.ExtractString(model, "storeTitle");
                    if (result.bundles != null)
                    {
                        result.bundles.Clear();
                    }
                    else
                    {
                        result.bundles = new System.Collections.Generic.Dictionary<string, string>();
                    }
                    // The tree form accepts bundles as either a dictionary or a list, and the
                    // dictionary form is tried first.
                    var node_bundles = ElmenexHelpers.ExtractNode(model, "bundles");
                    if (node_bundles != null)
                    {
                        var dict = node_bundles.DictionaryValue;
                        if (dict != null)
                        {
                            // Uses Add, so a key that is already present throws ArgumentException;
                            // because bundles was cleared just above, this can happen only if the
                            // source yields the same key twice.
                            foreach (var it in dict)
                                result.bundles.Add(it.Key, it.Value.StringValue);
                        }
                        else
                        {
                            // With no dictionary form, list positions become the keys: a list
                            // ["x", "y"] yields bundles {"0": "x", "1": "y"}.
                            var list = node_bundles.ListValue;
                            for (int it = 0; it < list.Count; ++it)
                                result.bundles.Add(it.ToString(), list[it].StringValue);
                        }
                    }
                    result.price = ElmenexHelpers.ExtractInt(model, "price", 0);
                    // visibleCondition is parsed as a whole node by the GoBJsTree instance; this
                    // overload is the only place that sets it.
                    result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition"));
                    result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
                    result.smallShopCase = ElmenexHelpers.ExtractBool(model, "smallShopCase", false);
                    result.salePromoText = ElmenexHelpers.ExtractString(model, "salePromoText");
                    result.imageBgAssetName = ElmenexHelpers.ExtractString(model, "imageBgAssetName");
                    // Published right after it is read; bgAssetName is handled the same way
                    // further down.
                    PublishAssetName(result.imageBgAssetName);
                    result.bestDeal = ElmenexHelpers.ExtractBool(model, "bestDeal", false);
                    result.description = ElmenexHelpers.ExtractString(model, "description");
                    result.descriptionList = ElmenexHelpers.ExtractString(model, "descriptionList");
                    result.variationId = ElmenexHelpers.ExtractInt(model, "variationId", 0);
                    result.buttonText = ElmenexHelpers.ExtractString(model, "buttonText");
                    result.bestInBank = ElmenexHelpers.ExtractBool(model, "bestInBank", false);
                    result.numericColorText = ElmenexHelpers.ExtractString(model, "numericColorText");
                    if (result.itemIds != null)
                    {
                        result.itemIds.Clear();
                    }
                    else
                    {
                        result.itemIds = new System.Collections.Generic.Dictionary<int, int>();
                    }
                    var node_itemIds = ElmenexHelpers.ExtractNode(model, "itemIds");
                    if (node_itemIds != null)
                    {
                        var dict = node_itemIds.DictionaryValue;
                        if (dict != null)
                        {
                            // Keys go through Int32.Parse, so "1" and "01" both become 1 and the
                            // second Add throws ArgumentException; a non-numeric key throws
                            // FormatException.
                            foreach (var it in dict)
                                result.itemIds.Add(System.Int32.Parse(it.Key), it.Value.IntValue);
                        }
                        else
                        {
                            // For a list, each index becomes the key: [5, 9] gives itemIds {0: 5,
                            // 1: 9}.
                            var list = node_itemIds.ListValue;
                            for (int it = 0; it < list.Count; ++it)
                                result.itemIds.Add(it, list[it].IntValue);
                        }
                    }
                    result.bgAssetName = ElmenexHelpers.ExtractString(model, "bgAssetName");
                    PublishAssetName(result.bgAssetName);
                    result.backgroundColor = ElmenexHelpers.ExtractString(model, "backgroundColor");
                    result.timerBuff = ElmenexHelpers.ExtractInt(model, "timerBuff", 0);
                    result.hideInBank = ElmenexHelpers.ExtractBool(model, "hideInBank", false);
                    result.hideInOffers = ElmenexHelpers.ExtractBool(model, "hideInOffers", false);
                    result.descriptionPercent = ElmenexHelpers.ExtractString(model, "descriptionPercent");
                    result.offerCollageLink = ElmenexHelpers.ExtractInt(model, "offerCollageLink", 0);
                    result.promotionInApp = ElmenexHelpers.ExtractBool(model, "promotionInApp", false);
                    result.storeGroupId = ElmenexHelpers.ExtractInt(model, "storeGroupId", 0);
                }
            }
        }
    }
}
