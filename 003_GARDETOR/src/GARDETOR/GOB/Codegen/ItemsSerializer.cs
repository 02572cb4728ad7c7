/*
 * Fills an Items object from either a LuasrvModel<TreeNode, int> or a TreeNode, with one private
 * UpdateInternal overload per form behind the public Deserialize and Update pair. Scalar fields
 * are copied straight across. Each of the nine collection fields is cleared, or created if null,
 * and then refilled, so a repeated Update replaces contents rather than merging them. Only the
 * TreeNode overload builds the three condition trees through GoBJsTree and passes the asset-name
 * strings to PublishAssetName. The two overloads also differ in how they read collection children
 * and how they treat duplicate keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;
using GARDETOR.GOB.JsTree;
using PrideRen;

namespace GARDETOR.GOB.Codegen{
	public sealed class ItemsSerializer: ValueObjectSerializer {

		public ItemsSerializer() {
		}

		/// <summary>
		/// The target is fresh here, so every collection is created rather than cleared, and any
		/// field this overload does not assign keeps its default value.
		/// </summary>
		public override object Deserialize(LuasrvModel<TreeNode, int> model) {
			Items result = new Items();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// The caller's instance and its existing collection objects are reused. A non-Items obj
		/// throws InvalidCastException at the cast, and a null obj fails on the first assignment in
		/// UpdateInternal.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			Items result = (Items) obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Every field is read through GetContainer on the model's indexer. useCondition,
		/// fightUseCondition and instVisibleCondition are never assigned and PublishAssetName is
		/// never called, so an Update through this overload leaves those fields as they were.
		/// </summary>
		private void UpdateInternal(Items result, LuasrvModel<TreeNode, int> model) {
{			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.titleDiscount = ElmenexHelpers.GetContainer(model["titleDiscount"]).StringValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.smallShopCase = ElmenexHelpers.GetContainer(model["smallShopCase"]).BoolValue;
			result.salePromoText = ElmenexHelpers.GetContainer(model["salePromoText"]).StringValue;
			result.validity = ElmenexHelpers.GetContainer(model["validity"]).IntValue;
			result.weight = ElmenexHelpers.GetContainer(model["weight"]).IntValue;
			result.stacked = ElmenexHelpers.GetContainer(model["stacked"]).BoolValue;
			// Clearing instead of replacing keeps the same dictionary object across updates, so
			// any holder of a reference sees the new contents. Entries missing from the new model
			// do not survive.
			if (result.skills != null) {
				result.skills.Clear();
			} else {
				result.skills = new Dictionary<string, double>();
			}
			// If the skills child is absent, the dictionary stays empty rather than becoming null.
			// Otherwise the children are walked as a linked list through Next until it yields
			// null, so entries are taken in model order.
			if (model["skills"] != null) {
			for(ChildNode<TreeNode, int> skillsIterator = model["skills"].Childs; skillsIterator != null; skillsIterator = skillsIterator.Next) {
				LuasrvModel<TreeNode, int> node = skillsIterator.model;
				// Null children, and children that ElmenexHelpers.IsEmptyOrDefault flags, are
				// skipped. Because the indexer assigns, a repeated key keeps its last value.
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					result.skills[node.Key] = node.Container.DoubleValue;
				}
			}
			}
			// Same clear-or-create and filtered walk as skills, with the model key skillsK feeding
			// the field of the same name.
			if (result.skillsK != null) {
				result.skillsK.Clear();
			} else {
				result.skillsK = new Dictionary<string, double>();
			}
			if (model["skillsK"] != null) {
			for(ChildNode<TreeNode, int> skillsKIterator = model["skillsK"].Childs; skillsKIterator != null; skillsKIterator = skillsKIterator.Next) {
				LuasrvModel<TreeNode, int> node = skillsKIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					result.skillsK[node.Key] = node.Container.DoubleValue;
				}
			}
			}
			result.noSize = ElmenexHelpers.GetContainer(model["noSize"]).BoolValue;
			result.slotId = ElmenexHelpers.GetContainer(model["slotId"]).IntValue;
			result.kindId = ElmenexHelpers.GetContainer(model["kindId"]).IntValue;
			result.classId = ElmenexHelpers.GetContainer(model["classId"]).IntValue;
			result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
			result.flavourDescription = ElmenexHelpers.GetContainer(model["flavourDescription"]).StringValue;
			result.artDescription = ElmenexHelpers.GetContainer(model["artDescription"]).StringValue;
			result.beltPlaceable = ElmenexHelpers.GetContainer(model["beltPlaceable"]).BoolValue;
			result.prefab = ElmenexHelpers.GetContainer(model["prefab"]).StringValue;
			result.prefabFP = ElmenexHelpers.GetContainer(model["prefabFP"]).StringValue;
			result.tir = ElmenexHelpers.GetContainer(model["tir"]).IntValue;
			result.tier = ElmenexHelpers.GetContainer(model["tier"]).IntValue;
			result.stackSize = ElmenexHelpers.GetContainer(model["stackSize"]).IntValue;
			result.effectCoolDown = ElmenexHelpers.GetContainer(model["effectCoolDown"]).IntValue;
			result.maxAmount = ElmenexHelpers.GetContainer(model["maxAmount"]).IntValue;
			result.convertAmount = ElmenexHelpers.GetContainer(model["convertAmount"]).IntValue;
			result.pieceItem = ElmenexHelpers.GetContainer(model["pieceItem"]).IntValue;
			result.weaponSkin = ElmenexHelpers.GetContainer(model["weaponSkin"]).IntValue;
			// List fields append with Add, so a repeated value is kept and order follows the
			// children. Children flagged by IsEmptyOrDefault are dropped, so the list can be
			// shorter than the child count.
			if (result.damageTypes != null) {
				result.damageTypes.Clear();
			} else {
				result.damageTypes = new List<System.Int32>();
			}
			if (model["damageTypes"] != null) {
			for(ChildNode<TreeNode, int> damageTypesIterator = model["damageTypes"].Childs; damageTypesIterator != null; damageTypesIterator = damageTypesIterator.Next) {
				LuasrvModel<TreeNode, int> node = damageTypesIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					result.damageTypes.Add(node.Container.IntValue);
				}
			}
			}
			result.visibilityMatrix = ElmenexHelpers.GetContainer(model["visibilityMatrix"]).IntValue;
			result.quality = ElmenexHelpers.GetContainer(model["quality"]).IntValue;
			result.assetName = ElmenexHelpers.GetContainer(model["assetName"]).StringValue;
			result.assetNameFP = ElmenexHelpers.GetContainer(model["assetNameFP"]).StringValue;
			result.pictureAssetName = ElmenexHelpers.GetContainer(model["pictureAssetName"]).StringValue;
			result.pictureLockAssetName = ElmenexHelpers.GetContainer(model["pictureLockAssetName"]).StringValue;
			result.hudAssetName = ElmenexHelpers.GetContainer(model["hudAssetName"]).StringValue;
			result.killCamAssetName = ElmenexHelpers.GetContainer(model["killCamAssetName"]).StringValue;
			result.dropAssetName = ElmenexHelpers.GetContainer(model["dropAssetName"]).StringValue;
			// The dictionary is emptied before any key is parsed. If a later int.Parse throws, the
			// object is left with this collection part-filled and every field after it still
			// holding its old value.
			if (result.chestItemList != null) {
				result.chestItemList.Clear();
			} else {
				result.chestItemList = new Dictionary<int, string>();
			}
			if (model["chestItemList"] != null) {
			for(ChildNode<TreeNode, int> chestItemListIterator = model["chestItemList"].Childs; chestItemListIterator != null; chestItemListIterator = chestItemListIterator.Next) {
				LuasrvModel<TreeNode, int> node = chestItemListIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					// Child keys are stored as text and turned into integer keys here, so key "3"
					// becomes 3. A key that is not integer text throws FormatException. Because
					// the indexer assigns, "1" and "01" both land on key 1 and the later child
					// wins.
					result.chestItemList[int.Parse(node.Key)] = node.Container.StringValue;
				}
			}
			}
			if (result.chestItemListShort != null) {
				result.chestItemListShort.Clear();
			} else {
				result.chestItemListShort = new Dictionary<int, string>();
			}
			if (model["chestItemListShort"] != null) {
			for(ChildNode<TreeNode, int> chestItemListShortIterator = model["chestItemListShort"].Childs; chestItemListShortIterator != null; chestItemListShortIterator = chestItemListShortIterator.Next) {
				LuasrvModel<TreeNode, int> node = chestItemListShortIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					// Same int.Parse key rule as chestItemList, applied to the chestItemListShort
					// child.
					result.chestItemListShort[int.Parse(node.Key)] = node.Container.StringValue;
				}
			}
			}
			result.numericColorText = ElmenexHelpers.GetContainer(model["numericColorText"]).StringValue;
			result.usable = ElmenexHelpers.GetContainer(model["usable"]).BoolValue;
			if (result.destroyCost != null) {
				result.destroyCost.Clear();
			} else {
				result.destroyCost = new Dictionary<int, int>();
			}
			if (model["destroyCost"] != null) {
			for(ChildNode<TreeNode, int> destroyCostIterator = model["destroyCost"].Childs; destroyCostIterator != null; destroyCostIterator = destroyCostIterator.Next) {
				LuasrvModel<TreeNode, int> node = destroyCostIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					// Int-to-int form of the same pattern: each key goes through int.Parse and
					// each value is read as IntValue.
					result.destroyCost[int.Parse(node.Key)] = node.Container.IntValue;
				}
			}
			}
			result.pictureSmallAssetName = ElmenexHelpers.GetContainer(model["pictureSmallAssetName"]).StringValue;
			result.storeDescription = ElmenexHelpers.GetContainer(model["storeDescription"]).StringValue;
			result.hideSkinCustomize = ElmenexHelpers.GetContainer(model["hideSkinCustomize"]).BoolValue;
			result.hideSkinCustomizationBotton = ElmenexHelpers.GetContainer(model["hideSkinCustomizationBotton"]).BoolValue;
			result.hideNotOwned = ElmenexHelpers.GetContainer(model["hideNotOwned"]).BoolValue;
			if (result.perks != null) {
				result.perks.Clear();
			} else {
				result.perks = new List<System.Int32>();
			}
			if (model["perks"] != null) {
			for(ChildNode<TreeNode, int> perksIterator = model["perks"].Childs; perksIterator != null; perksIterator = perksIterator.Next) {
				LuasrvModel<TreeNode, int> node = perksIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					// Perks keep model order and may repeat, as with damageTypes.
					result.perks.Add(node.Container.IntValue);
				}
			}
			}
			if (result.pictureChestPreview != null) {
				result.pictureChestPreview.Clear();
			} else {
				result.pictureChestPreview = new List<string>();
			}
			if (model["pictureChestPreview"] != null) {
			for(ChildNode<TreeNode, int> pictureChestPreviewIterator = model["pictureChestPreview"].Childs; pictureChestPreviewIterator != null; pictureChestPreviewIterator = pictureChestPreviewIterator.Next) {
				LuasrvModel<TreeNode, int> node = pictureChestPreviewIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					// Strings are read from each child's container; flagged children are skipped,
					// so the list may be shorter than the child count.
					result.pictureChestPreview.Add(node.Container.StringValue);
				}
			}
			}
			result.soundTag = ElmenexHelpers.GetContainer(model["soundTag"]).StringValue;
			result.fallbackSkinId = ElmenexHelpers.GetContainer(model["fallbackSkinId"]).IntValue;
			result.eventPicture = ElmenexHelpers.GetContainer(model["eventPicture"]).StringValue;
			if (result.parameters != null) {
				result.parameters.Clear();
			} else {
				result.parameters = new Dictionary<string, int>();
			}
			// The model key is jstreeParams while the target field is parameters. Renaming either
			// side needs a matching change here and in the TreeNode overload.
			if (model["jstreeParams"] != null) {
			for(ChildNode<TreeNode, int> parametersIterator = model["jstreeParams"].Childs; parametersIterator != null; parametersIterator = parametersIterator.Next) {
				LuasrvModel<TreeNode, int> node = parametersIterator.model;
				if (node != null && !ElmenexHelpers.IsEmptyOrDefault(node)) {
					result.parameters[node.Key] = node.Container.IntValue;
				}
			}
			}
			result.partOfItemId = ElmenexHelpers.GetContainer(model["partOfItemId"]).IntValue;
}		}

		/// <summary>
		/// Builds a fresh Items and, unlike the LuasrvModel Deserialize, also fills the three
		/// condition trees.
		/// </summary>
		public override object Deserialize(TreeNode model) {
			Items result = new Items();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Cast rules match the other Update: InvalidCastException for a non-Items obj, and a
		/// failure at the first assignment for a null one.
		/// </summary>
		public override void Update(object obj, TreeNode model) {
			Items result = (Items) obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Scalars are read with ExtractInt, ExtractBool and ExtractString using 0, false and null
		/// as fallbacks; collections are read through ExtractNode. Children are not filtered
		/// through IsEmptyOrDefault. Dictionaries are filled with Add, so a key that repeats after
		/// conversion throws ArgumentException instead of overwriting.
		/// </summary>
		private void UpdateInternal(Items result, TreeNode model) {
{			result.id = ElmenexHelpers.ExtractInt(model, "id", default(int));
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.titleDiscount = ElmenexHelpers.ExtractString(model, "titleDiscount", null);
			result.order = ElmenexHelpers.ExtractInt(model, "order", default(int));
			result.smallShopCase = ElmenexHelpers.ExtractBool(model, "smallShopCase", default(bool));
			result.salePromoText = ElmenexHelpers.ExtractString(model, "salePromoText", null);
			result.validity = ElmenexHelpers.ExtractInt(model, "validity", default(int));
			result.weight = ElmenexHelpers.ExtractInt(model, "weight", default(int));
			result.stacked = ElmenexHelpers.ExtractBool(model, "stacked", default(bool));
			if (result.skills != null) {
				result.skills.Clear();
			} else {
				result.skills = new Dictionary<string, double>();
			}
			// Dictionary fields try DictionaryValue first and fall back to ListValue, using the
			// position as the key: a list [0.5, 2.0] becomes {"0": 0.5, "1": 2.0}. The fallback
			// takes for granted that the node holds one of the two forms.
			TreeNode skillsNode = ElmenexHelpers.ExtractNode(model, "skills", null);
			if (skillsNode != null) {
				Dictionary<string, TreeNode> dict = (skillsNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.skills.Add(pair.Key, pair.Value.DoubleValue);
					}
				} else {
					List<TreeNode> list = (skillsNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.skills.Add(index.ToString(), list[index].DoubleValue);
					}
				}
			}
			if (result.skillsK != null) {
				result.skillsK.Clear();
			} else {
				result.skillsK = new Dictionary<string, double>();
			}
			// Same dictionary-first rule as skills, reading doubles for skillsK.
			TreeNode skillsKNode = ElmenexHelpers.ExtractNode(model, "skillsK", null);
			if (skillsKNode != null) {
				Dictionary<string, TreeNode> dict = (skillsKNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.skillsK.Add(pair.Key, pair.Value.DoubleValue);
					}
				} else {
					List<TreeNode> list = (skillsKNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.skillsK.Add(index.ToString(), list[index].DoubleValue);
					}
				}
			}
			result.noSize = ElmenexHelpers.ExtractBool(model, "noSize", default(bool));
			result.slotId = ElmenexHelpers.ExtractInt(model, "slotId", default(int));
			result.kindId = ElmenexHelpers.ExtractInt(model, "kindId", default(int));
			result.classId = ElmenexHelpers.ExtractInt(model, "classId", default(int));
			result.description = ElmenexHelpers.ExtractString(model, "description", null);
			result.flavourDescription = ElmenexHelpers.ExtractString(model, "flavourDescription", null);
			result.artDescription = ElmenexHelpers.ExtractString(model, "artDescription", null);
			result.beltPlaceable = ElmenexHelpers.ExtractBool(model, "beltPlaceable", default(bool));
			result.prefab = ElmenexHelpers.ExtractString(model, "prefab", null);
			result.prefabFP = ElmenexHelpers.ExtractString(model, "prefabFP", null);
			result.tir = ElmenexHelpers.ExtractInt(model, "tir", default(int));
			result.tier = ElmenexHelpers.ExtractInt(model, "tier", default(int));
			result.stackSize = ElmenexHelpers.ExtractInt(model, "stackSize", default(int));
			result.effectCoolDown = ElmenexHelpers.ExtractInt(model, "effectCoolDown", default(int));
			result.maxAmount = ElmenexHelpers.ExtractInt(model, "maxAmount", default(int));
			result.convertAmount = ElmenexHelpers.ExtractInt(model, "convertAmount", default(int));
			result.pieceItem = ElmenexHelpers.ExtractInt(model, "pieceItem", default(int));
			result.weaponSkin = ElmenexHelpers.ExtractInt(model, "weaponSkin", default(int));
			if (result.damageTypes != null) {
				result.damageTypes.Clear();
			} else {
				result.damageTypes = new List<System.Int32>();
			}
			// List fields reverse the preference: ListValue first, then the dictionary's values in
			// enumeration order with the keys dropped. A dictionary {"a": 4, "b": 7} contributes 4
			// and 7.
			TreeNode damageTypesNode = ElmenexHelpers.ExtractNode(model, "damageTypes", null);
			if (damageTypesNode != null) {
				List<TreeNode> list = (damageTypesNode.ListValue);
				if (list != null) {
					for (int index = 0; index < list.Count; index++) {
						result.damageTypes.Add(list[index].IntValue);
					}
				} else {
					Dictionary<string, TreeNode> dict = (damageTypesNode.DictionaryValue);
					foreach (var pair in dict) {
						result.damageTypes.Add(pair.Value.IntValue);
					}
				}
			}
			result.visibilityMatrix = ElmenexHelpers.ExtractInt(model, "visibilityMatrix", default(int));
			result.quality = ElmenexHelpers.ExtractInt(model, "quality", default(int));
			result.assetName = ElmenexHelpers.ExtractString(model, "assetName", null);
			// Each asset-name field goes to PublishAssetName right after it is read, before the
			// next field. Whatever ExtractString returned is passed, null included.
			PublishAssetName(result.assetName);
			result.assetNameFP = ElmenexHelpers.ExtractString(model, "assetNameFP", null);
			PublishAssetName(result.assetNameFP);
			result.pictureAssetName = ElmenexHelpers.ExtractString(model, "pictureAssetName", null);
			PublishAssetName(result.pictureAssetName);
			result.pictureLockAssetName = ElmenexHelpers.ExtractString(model, "pictureLockAssetName", null);
			PublishAssetName(result.pictureLockAssetName);
			result.hudAssetName = ElmenexHelpers.ExtractString(model, "hudAssetName", null);
			PublishAssetName(result.hudAssetName);
			result.killCamAssetName = ElmenexHelpers.ExtractString(model, "killCamAssetName", null);
			PublishAssetName(result.killCamAssetName);
			result.dropAssetName = ElmenexHelpers.ExtractString(model, "dropAssetName", null);
			PublishAssetName(result.dropAssetName);
			if (result.chestItemList != null) {
				result.chestItemList.Clear();
			} else {
				result.chestItemList = new Dictionary<int, string>();
			}
			// Dictionary keys go through int.Parse, so "12" becomes 12 and non-numeric text throws
			// FormatException. "1" and "01" parse to the same int, so the second Add throws
			// ArgumentException. In the list fallback, the index is used directly as the key.
			TreeNode chestItemListNode = ElmenexHelpers.ExtractNode(model, "chestItemList", null);
			if (chestItemListNode != null) {
				Dictionary<string, TreeNode> dict = (chestItemListNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.chestItemList.Add(int.Parse(pair.Key), pair.Value.StringValue);
					}
				} else {
					List<TreeNode> list = (chestItemListNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.chestItemList.Add(index, list[index].StringValue);
					}
				}
			}
			if (result.chestItemListShort != null) {
				result.chestItemListShort.Clear();
			} else {
				result.chestItemListShort = new Dictionary<int, string>();
			}
			// Same int-key rules as chestItemList, applied to chestItemListShort.
			TreeNode chestItemListShortNode = ElmenexHelpers.ExtractNode(model, "chestItemListShort", null);
			if (chestItemListShortNode != null) {
				Dictionary<string, TreeNode> dict = (chestItemListShortNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.chestItemListShort.Add(int.Parse(pair.Key), pair.Value.StringValue);
					}
				} else {
					List<TreeNode> list = (chestItemListShortNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.chestItemListShort.Add(index, list[index].StringValue);
					}
				}
			}
			result.numericColorText = ElmenexHelpers.ExtractString(model, "numericColorText", null);
			result.usable = ElmenexHelpers.ExtractBool(model, "usable", default(bool));
			// ParseAsBlindTree receives whatever ExtractNode returns, which is the null fallback
			// when nothing is found. fightUseCondition and instVisibleCondition below follow the
			// same call shape.
			result.useCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "useCondition", null));
			if (result.destroyCost != null) {
				result.destroyCost.Clear();
			} else {
				result.destroyCost = new Dictionary<int, int>();
			}
			// Int-to-int form of the dictionary-first pattern. A list [5, 9] yields {0: 5, 1: 9},
			// and non-numeric dictionary keys throw FormatException.
			TreeNode destroyCostNode = ElmenexHelpers.ExtractNode(model, "destroyCost", null);
			if (destroyCostNode != null) {
				Dictionary<string, TreeNode> dict = (destroyCostNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.destroyCost.Add(int.Parse(pair.Key), pair.Value.IntValue);
					}
				} else {
					List<TreeNode> list = (destroyCostNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.destroyCost.Add(index, list[index].IntValue);
					}
				}
			}
			result.pictureSmallAssetName = ElmenexHelpers.ExtractString(model, "pictureSmallAssetName", null);
			// pictureSmallAssetName is passed to PublishAssetName like the seven asset names
			// above. soundTag and eventPicture further down are stored without that call.
			PublishAssetName(result.pictureSmallAssetName);
			result.fightUseCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "fightUseCondition", null));
			result.instVisibleCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "instVisibleCondition", null));
			result.storeDescription = ElmenexHelpers.ExtractString(model, "storeDescription", null);
			result.hideSkinCustomize = ElmenexHelpers.ExtractBool(model, "hideSkinCustomize", default(bool));
			result.hideSkinCustomizationBotton = ElmenexHelpers.ExtractBool(model, "hideSkinCustomizationBotton", default(bool));
			result.hideNotOwned = ElmenexHelpers.ExtractBool(model, "hideNotOwned", default(bool));
			if (result.perks != null) {
				result.perks.Clear();
			} else {
				result.perks = new List<System.Int32>();
			}
			// Same list-first rule as damageTypes, reading integers.
			TreeNode perksNode = ElmenexHelpers.ExtractNode(model, "perks", null);
			if (perksNode != null) {
				List<TreeNode> list = (perksNode.ListValue);
				if (list != null) {
					for (int index = 0; index < list.Count; index++) {
						result.perks.Add(list[index].IntValue);
					}
				} else {
					Dictionary<string, TreeNode> dict = (perksNode.DictionaryValue);
					foreach (var pair in dict) {
						result.perks.Add(pair.Value.IntValue);
					}
				}
			}
			if (result.pictureChestPreview != null) {
				result.pictureChestPreview.Clear();
			} else {
				result.pictureChestPreview = new List<string>();
			}
			// List-first again, with string values. A dictionary form adds its values only.
			TreeNode pictureChestPreviewNode = ElmenexHelpers.ExtractNode(model, "pictureChestPreview", null);
			if (pictureChestPreviewNode != null) {
				List<TreeNode> list = (pictureChestPreviewNode.ListValue);
				if (list != null) {
					for (int index = 0; index < list.Count; index++) {
						result.pictureChestPreview.Add(list[index].StringValue);
					}
				} else {
					Dictionary<string, TreeNode> dict = (pictureChestPreviewNode.DictionaryValue);
					foreach (var pair in dict) {
						result.pictureChestPreview.Add(pair.Value.StringValue);
					}
				}
			}
			result.soundTag = ElmenexHelpers.ExtractString(model, "soundTag", null);
			result.fallbackSkinId = ElmenexHelpers.ExtractInt(model, "fallbackSkinId", default(int));
			result.eventPicture = ElmenexHelpers.ExtractString(model, "eventPicture", null);
			if (result.parameters != null) {
				result.parameters.Clear();
			} else {
				result.parameters = new Dictionary<string, int>();
			}
			// Reads the jstreeParams key into parameters, as the other overload does. Dictionary
			// entries keep their string keys, and list entries get "0", "1" and so on.
			TreeNode parametersNode = ElmenexHelpers.ExtractNode(model, "jstreeParams", null);
			if (parametersNode != null) {
				Dictionary<string, TreeNode> dict = (parametersNode.DictionaryValue);
				if (dict != null) {
					foreach (var pair in dict) {
						result.parameters.Add(pair.Key, pair.Value.IntValue);
					}
				} else {
					List<TreeNode> list = (parametersNode.ListValue);
					for (int index = 0; index < list.Count; index++) {
						result.parameters.Add(index.ToString(), list[index].IntValue);
					}
				}
			}
			// Last field read. An exception thrown by any collection above leaves this field and
			// the others after it unchanged on an Update.
			result.partOfItemId = ElmenexHelpers.ExtractInt(model, "partOfItemId", default(int));
}		}

	}

}
