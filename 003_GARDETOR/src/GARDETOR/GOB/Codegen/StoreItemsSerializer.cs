/*
 * Fills a StoreItems record (ids, flags, display strings, asset names and a cost map) from either
 * a LuasrvModel read by string key or a TreeNode read through ElmenexHelpers with explicit
 * defaults. Deserialize builds a new object and Update refills a given one, each through the
 * UpdateInternal for its input form. The two forms do not set the same fields: only the TreeNode
 * path parses visibleCondition, buyCondition and discountValue through GoBJsTree's
 * ParseAsBlindTree. An Update from a LuasrvModel therefore leaves those three as they were. The
 * cost map is emptied and rebuilt on every update.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
	public sealed class StoreItemsSerializer : ValueObjectSerializer
	{
		public StoreItemsSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			StoreItems result = new StoreItems();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a StoreItems.
			StoreItems result = (StoreItems)obj;
			UpdateInternal(result, model);
		}
		/// <summary>
		/// Sets every field except visibleCondition, buyCondition and discountValue, which keep
		/// whatever they held before the call.
		/// </summary>
		private void UpdateInternal(StoreItems result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title =  ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.itemId =  ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
			result.defaultItemId =  ElmenexHelpers.GetContainer(model["defaultItemId"]).IntValue;
			result.upgradeForItemId =  ElmenexHelpers.GetContainer(model["upgradeForItemId"]).IntValue;
			result.groupItemId =  ElmenexHelpers.GetContainer(model["groupItemId"]).IntValue;
			result.maxCnt =  ElmenexHelpers.GetContainer(model["maxCnt"]).IntValue;
			result.single =  ElmenexHelpers.GetContainer(model["single"]).BoolValue;
			result.hidden =  ElmenexHelpers.GetContainer(model["hidden"]).BoolValue;
			result.showIfPresence =  ElmenexHelpers.GetContainer(model["showIfPresence"]).BoolValue;
			// Reusing and clearing the existing dictionary keeps its identity for holders of a
			// reference, and removes cost entries missing from the new input.
			if (result.cost != null) result.cost.Clear();
			else result.cost = new Dictionary<int, int>();
			// Each child of the cost node is one entry. Null child models are skipped, and so are
			// children that ElmenexHelpers.IsEmptyOrDefault reports as empty, so they leave no key
			// at all rather than a zero cost.
			if (model["cost"] != null)
				for (ChildNode<TreeNode, int> child = model["cost"].Childs; child != null; child = child.Next)
				{
					LuasrvModel<TreeNode, int> childModel = child.model;
					if (childModel != null)
					{
						if (!ElmenexHelpers.IsEmptyOrDefault(childModel))
						{
							// The child key becomes the int key and its container's IntValue the
							// amount, so a child keyed "5" holding 100 gives cost[5] = 100. A
							// non-numeric key makes int.Parse throw FormatException, and a
							// repeated key keeps the last amount.
							result.cost[int.Parse(childModel.Key)] = childModel.Container.IntValue;
						}
					}
				}
			
			// The remaining scalars come after the cost map but do not depend on it; each
			// overwrites its field from the key of the same name.
			result.order =  ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.smallShopCase =  ElmenexHelpers.GetContainer(model["smallShopCase"]).BoolValue;
			result.salePromoText =  ElmenexHelpers.GetContainer(model["salePromoText"]).StringValue;
			result.unlockText =  ElmenexHelpers.GetContainer(model["unlockText"]).StringValue;
			result.unlock =  ElmenexHelpers.GetContainer(model["unlock"]).BoolValue;
			result.buttonName =  ElmenexHelpers.GetContainer(model["buttonName"]).StringValue;
			result.buttonTooltip =  ElmenexHelpers.GetContainer(model["buttonTooltip"]).StringValue;
			result.showInBank =  ElmenexHelpers.GetContainer(model["showInBank"]).BoolValue;
			result.bestInBank =  ElmenexHelpers.GetContainer(model["bestInBank"]).BoolValue;
			result.numericColorText =  ElmenexHelpers.GetContainer(model["numericColorText"]).StringValue;
			result.visibleAmount =  ElmenexHelpers.GetContainer(model["visibleAmount"]).IntValue;
			result.alterStoreItemId =  ElmenexHelpers.GetContainer(model["alterStoreItemId"]).IntValue;
			result.buyConditionHideButton =  ElmenexHelpers.GetContainer(model["buyConditionHideButton"]).BoolValue;
			result.descriptionList =  ElmenexHelpers.GetContainer(model["descriptionList"]).StringValue;
			result.skipConfirmWindow =  ElmenexHelpers.GetContainer(model["skipConfirmWindow"]).BoolValue;
			result.bgAssetName =  ElmenexHelpers.GetContainer(model["bgAssetName"]).StringValue;
			result.storeAssetName =  ElmenexHelpers.GetContainer(model["storeAssetName"]).StringValue;
			result.isWeaponVideoAd =  ElmenexHelpers.GetContainer(model["isWeaponVideoAd"]).BoolValue;
			result.visibleCharacter =  ElmenexHelpers.GetContainer(model["visibleCharacter"]).StringValue;
			result.levelUnlock =  ElmenexHelpers.GetContainer(model["levelUnlock"]).IntValue;
			result.specialButtonText =  ElmenexHelpers.GetContainer(model["specialButtonText"]).StringValue;
			result.storeGroupId =  ElmenexHelpers.GetContainer(model["storeGroupId"]).IntValue;
			result.offerCollageLink =  ElmenexHelpers.GetContainer(model["offerCollageLink"]).IntValue;
		}

		public override object Deserialize(TreeNode model)
		{
			StoreItems result = new StoreItems();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			StoreItems result = (StoreItems)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(StoreItems result, TreeNode model)
		{
			result.id =  ElmenexHelpers.ExtractInt(model,"id", 0);
			result.title =  ElmenexHelpers.ExtractString(model,"title", default(string));
			result.itemId =  ElmenexHelpers.ExtractInt(model,"itemId", 0);
			result.defaultItemId =  ElmenexHelpers.ExtractInt(model,"defaultItemId", 0);
			result.upgradeForItemId =  ElmenexHelpers.ExtractInt(model,"upgradeForItemId", 0);
			result.groupItemId =  ElmenexHelpers.ExtractInt(model,"groupItemId", 0);
			result.maxCnt =  ElmenexHelpers.ExtractInt(model,"maxCnt", 0);
			result.single =  ElmenexHelpers.ExtractBool(model,"single", false);
			result.hidden =  ElmenexHelpers.ExtractBool(model,"hidden", false);
			result.showIfPresence =  ElmenexHelpers.ExtractBool(model,"showIfPresence", false);
			// The extracted node, or the null default ExtractNode is given, goes straight to
			// ParseAsBlindTree on the shared GoBJsTree.Get() instance, and the result is stored as
			// returned.
			result.visibleCondition =  GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"visibleCondition",null));
			result.buyCondition =  GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"buyCondition",null));
			// Same clear-or-create step as the LuasrvModel path. It must come before the Add calls
			// below, or keys left from an earlier load would make Add throw on a second Update.
			if (result.cost != null) result.cost.Clear();
			else result.cost = new Dictionary<int, int>();
			TreeNode costNode  = ElmenexHelpers.ExtractNode(model,"cost", null);
			if (costNode != null)
			{
			// A keyed node such as {"2": 50, "4": 120} gives cost[2] = 50 and cost[4] = 120. When
			// DictionaryValue is null the node is read as a list, so [50, 120] gives cost[0] = 50
			// and cost[1] = 120.
			Dictionary<string, TreeNode> costNodeDictionary = costNode.DictionaryValue;
				if (costNodeDictionary != null)
				{
					foreach (KeyValuePair<string, TreeNode> child in costNodeDictionary)
					{
						// Add throws ArgumentException if two keys parse to the same int, for
						// example "1" and "01". int.Parse throws FormatException on a non-numeric
						// key.
						result.cost.Add(int.Parse(child.Key), child.Value.IntValue);
					}
				}
				else 
				{
					List<TreeNode> childsList = costNode.ListValue;
					for (int index = 0; index < childsList.Count; index++)
					{
						result.cost.Add(index, childsList[index].IntValue);
					}
				}
			}
			result.order =  ElmenexHelpers.ExtractInt(model,"order", 0);
			result.smallShopCase =  ElmenexHelpers.ExtractBool(model,"smallShopCase", false);
			result.salePromoText =  ElmenexHelpers.ExtractString(model,"salePromoText", default(string));
			result.unlockText =  ElmenexHelpers.ExtractString(model,"unlockText", default(string));
			result.unlock =  ElmenexHelpers.ExtractBool(model,"unlock", false);
			result.buttonName =  ElmenexHelpers.ExtractString(model,"buttonName", default(string));
			result.buttonTooltip =  ElmenexHelpers.ExtractString(model,"buttonTooltip", default(string));
			result.showInBank =  ElmenexHelpers.ExtractBool(model,"showInBank", false);
			result.bestInBank =  ElmenexHelpers.ExtractBool(model,"bestInBank", false);
			result.numericColorText =  ElmenexHelpers.ExtractString(model,"numericColorText", default(string));
			result.visibleAmount =  ElmenexHelpers.ExtractInt(model,"visibleAmount", 0);
			result.alterStoreItemId =  ElmenexHelpers.ExtractInt(model,"alterStoreItemId", 0);
			// discountValue is parsed the same way as the two conditions, and like them is set
			// only on this path.
			result.discountValue =  GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"discountValue",null));
			result.buyConditionHideButton =  ElmenexHelpers.ExtractBool(model,"buyConditionHideButton", false);
			result.descriptionList =  ElmenexHelpers.ExtractString(model,"descriptionList", default(string));
			result.skipConfirmWindow =  ElmenexHelpers.ExtractBool(model,"skipConfirmWindow", false);
			result.bgAssetName =  ElmenexHelpers.ExtractString(model,"bgAssetName", default(string));
			result.storeAssetName =  ElmenexHelpers.ExtractString(model,"storeAssetName", default(string));
			result.isWeaponVideoAd =  ElmenexHelpers.ExtractBool(model,"isWeaponVideoAd", false);
			result.visibleCharacter =  ElmenexHelpers.ExtractString(model,"visibleCharacter", default(string));
			result.levelUnlock =  ElmenexHelpers.ExtractInt(model,"levelUnlock", 0);
			result.specialButtonText =  ElmenexHelpers.ExtractString(model,"specialButtonText", default(string));
			result.storeGroupId =  ElmenexHelpers.ExtractInt(model,"storeGroupId", 0);
			result.offerCollageLink =  ElmenexHelpers.ExtractInt(model,"offerCollageLink", 0);
		}
	}
}
