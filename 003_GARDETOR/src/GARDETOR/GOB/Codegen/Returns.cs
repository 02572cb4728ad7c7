/*
 * Converts incoming tree data into MapModes, Maps, MoneyTypes, News, OfferCollage, OfferRewards,
 * OfferVisualCategories and PartyMember value objects. Each serializer accepts two input shapes.
 * One is a LuasrvModel<TreeNode, int>, read by string indexer and GetContainer. The other is a
 * plain TreeNode, read through the ElmenexHelpers.Extract* calls. For both shapes, Deserialize
 * builds a fresh object and Update refills an existing one, and both go through a private
 * UpdateInternal overload. Because Update writes into the caller's instance, dictionaries and
 * nested objects are reused when present. Only the TreeNode paths call PublishAssetName and
 * GoBJsTree.ParseAsBlindTree, so the two paths do not fill identical sets of fields.
 */
using System.Collections.Generic;
using UnityEngine;
using PrideRen;
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.AmfSerialization;

namespace GARDETOR.GOB.Codegen {
	/// <summary>
	/// Fills MapModes from either input shape. The TreeNode path also sets preloaderVisible, which
	/// the LuasrvModel path never assigns.
	/// </summary>
	public sealed class MapModesSerializer : ValueObjectSerializer {
		
		public MapModesSerializer() {
			
		}
		
		/// <summary>
		/// Creates a new MapModes and populates it through the LuasrvModel overload of
		/// UpdateInternal. A fresh object and a refilled one therefore get the same values for
		/// every field this path sets.
		/// </summary>
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.MapModes();
			UpdateInternal(obj, model);
			return obj;
		}

		/// <summary>
		/// Casts obj to MapModes and refills it in place. An object of any other type raises
		/// InvalidCastException at the cast.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.MapModes)obj;
			UpdateInternal(value, model);
		}

		/// <summary>
		/// Reads each field by looking up its key on the model and taking the typed value of the
		/// container that ElmenexHelpers.GetContainer returns. The key strings, including the
		/// spelling preloaderVisiable, must match the keys the data carries.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.MapModes result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.mapId = ElmenexHelpers.GetContainer(model["mapId"]).IntValue;
			result.minRespawnDelay = ElmenexHelpers.GetContainer(model["minRespawnDelay"]).IntValue;
			result.maxRespawnDelay = ElmenexHelpers.GetContainer(model["maxRespawnDelay"]).IntValue;
			// areaCapacity, areaPlayerWeight and ttl are read as doubles; every other numeric
			// field here is read as an int.
			result.areaCapacity = ElmenexHelpers.GetContainer(model["areaCapacity"]).DoubleValue;
			result.areaPlayerWeight = ElmenexHelpers.GetContainer(model["areaPlayerWeight"]).DoubleValue;
			result.dropDistanceLimit = ElmenexHelpers.GetContainer(model["dropDistanceLimit"]).IntValue;
			result.dropDistanceReduction = ElmenexHelpers.GetContainer(model["dropDistanceReduction"]).IntValue;
			result.dropTeammate = ElmenexHelpers.GetContainer(model["dropTeammate"]).BoolValue;
			result.fragLimit = ElmenexHelpers.GetContainer(model["fragLimit"]).IntValue;
			result.teamFragLimit = ElmenexHelpers.GetContainer(model["teamFragLimit"]).IntValue;
			result.teamScoreLimit = ElmenexHelpers.GetContainer(model["teamScoreLimit"]).IntValue;
			result.ttl = ElmenexHelpers.GetContainer(model["ttl"]).DoubleValue;
			result.loadedAchievement = ElmenexHelpers.GetContainer(model["loadedAchievement"]).IntValue;
			result.loadingHint = ElmenexHelpers.GetContainer(model["loadingHint"]).StringValue;
			result.loadingHintTeam1 = ElmenexHelpers.GetContainer(model["loadingHintTeam1"]).StringValue;
			result.loadingHintTeam2 = ElmenexHelpers.GetContainer(model["loadingHintTeam2"]).StringValue;
			result.preloaderVisiable = ElmenexHelpers.GetContainer(model["preloaderVisiable"]).BoolValue;
			result.modeType = ElmenexHelpers.GetContainer(model["modeType"]).IntValue;
		}
		
		/// <summary>
		/// TreeNode counterpart of the LuasrvModel Deserialize. Callers get one overload or the
		/// other by the static type of the model they pass.
		/// </summary>
		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.MapModes();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.MapModes)obj;
			UpdateInternal(value, model);
		}
		
		/// <summary>
		/// Reads the same keys through ElmenexHelpers.Extract*. The third argument depends on the
		/// field type: 0 for ints, 0.0 for doubles, false for bools and null for strings and nodes.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.MapModes result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.mapId = ElmenexHelpers.ExtractInt(model, "mapId", 0);
			result.minRespawnDelay = ElmenexHelpers.ExtractInt(model, "minRespawnDelay", 0);
			result.maxRespawnDelay = ElmenexHelpers.ExtractInt(model, "maxRespawnDelay", 0);
			result.areaCapacity = ElmenexHelpers.ExtractDouble(model, "areaCapacity", 0.0);
			result.areaPlayerWeight = ElmenexHelpers.ExtractDouble(model, "areaPlayerWeight", 0.0);
			result.dropDistanceLimit = ElmenexHelpers.ExtractInt(model, "dropDistanceLimit", 0);
			result.dropDistanceReduction = ElmenexHelpers.ExtractInt(model, "dropDistanceReduction", 0);
			result.dropTeammate = ElmenexHelpers.ExtractBool(model, "dropTeammate", false);
			result.fragLimit = ElmenexHelpers.ExtractInt(model, "fragLimit", 0);
			result.teamFragLimit = ElmenexHelpers.ExtractInt(model, "teamFragLimit", 0);
			result.teamScoreLimit = ElmenexHelpers.ExtractInt(model, "teamScoreLimit", 0);
			result.ttl = ElmenexHelpers.ExtractDouble(model, "ttl", 0.0);
			result.loadedAchievement = ElmenexHelpers.ExtractInt(model, "loadedAchievement", 0);
			result.loadingHint = ElmenexHelpers.ExtractString(model, "loadingHint", null);
			result.loadingHintTeam1 = ElmenexHelpers.ExtractString(model, "loadingHintTeam1", null);
			result.loadingHintTeam2 = ElmenexHelpers.ExtractString(model, "loadingHintTeam2", null);
			result.preloaderVisiable = ElmenexHelpers.ExtractBool(model, "preloaderVisiable", false);
			// preloaderVisible is built by the GoBJsTree singleton's ParseAsBlindTree from the raw
			// preloaderVisible node. It is separate from the boolean preloaderVisiable read just
			// above.
			result.preloaderVisible = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "preloaderVisible", null));
			result.modeType = ElmenexHelpers.ExtractInt(model, "modeType", 0);
		}
	}

	/// <summary>
	/// Maps carries identifiers, flags and asset names for a map. Only the TreeNode path passes its
	/// two asset-name fields to PublishAssetName.
	/// </summary>
	public sealed class MapsSerializer : ValueObjectSerializer {

		public MapsSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.Maps();
			UpdateInternal(obj, model);
			return obj;
		}
		
		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.Maps)obj;
			UpdateInternal(value, model);
		}

		/// <summary>
		/// Copies the nine Maps fields straight from the model's containers; no asset names are
		/// published on this path.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.Maps result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.sceneName = ElmenexHelpers.GetContainer(model["sceneName"]).StringValue;
			result.bundle = ElmenexHelpers.GetContainer(model["bundle"]).StringValue;
			result.hidden = ElmenexHelpers.GetContainer(model["hidden"]).BoolValue;
			result.assetName = ElmenexHelpers.GetContainer(model["assetName"]).StringValue;
			result.isAvailable = ElmenexHelpers.GetContainer(model["isAvailable"]).BoolValue;
			result.mapIconAssetName = ElmenexHelpers.GetContainer(model["mapIconAssetName"]).StringValue;
			result.mapPreloaderAssetName = ElmenexHelpers.GetContainer(model["mapPreloaderAssetName"]).StringValue;
		}

		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.Maps();
			UpdateInternal(obj, model);
			return obj;
		}
		
		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.Maps)obj;
			UpdateInternal(value, model);
		}

		/// <summary>
		/// Reads the same nine Maps fields from the TreeNode.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.Maps result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.sceneName = ElmenexHelpers.ExtractString(model, "sceneName", null);
			result.bundle = ElmenexHelpers.ExtractString(model, "bundle", null);
			result.hidden = ElmenexHelpers.ExtractBool(model, "hidden", false);
			result.assetName = ElmenexHelpers.ExtractString(model, "assetName", null);
			result.isAvailable = ElmenexHelpers.ExtractBool(model, "isAvailable", false);
			result.mapIconAssetName = ElmenexHelpers.ExtractString(model, "mapIconAssetName", null);
			// Each asset name is published right after it is assigned. On Update, PublishAssetName
			// therefore receives the value just read, not the object's previous one.
			PublishAssetName(result.mapIconAssetName);
			result.mapPreloaderAssetName = ElmenexHelpers.ExtractString(model, "mapPreloaderAssetName", null);
			PublishAssetName(result.mapPreloaderAssetName);
		}
	}

	/// <summary>
	/// MoneyTypes holds two int-to-int dictionaries, exchangeItemId and buyInItemId, next to its
	/// scalar fields. Both serializer paths rebuild these dictionaries in place on every call.
	/// </summary>
	public sealed class MoneyTypesSerializer : ValueObjectSerializer {

		public MoneyTypesSerializer() {
			
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.MoneyTypes();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.MoneyTypes)obj;
			UpdateInternal(value, model);
		}

		/// <summary>
		/// Scalar fields come from the model's containers as in the other serializers. Each
		/// dictionary is cleared and then refilled by walking the child list of the matching model
		/// entry.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.MoneyTypes result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).IntValue;
			result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
			result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;

			// The existing dictionary is cleared rather than replaced, so anything else holding
			// the same Dictionary reference sees the new contents. If the model has no
			// exchangeItemId entry, the dictionary ends up empty, not null.
			if(result.exchangeItemId != null) {
				result.exchangeItemId.Clear();
			} else {
				result.exchangeItemId = new Dictionary<int, int>();
			}
			if(model["exchangeItemId"] != null) {
				// Walks the entry's children as a linked list through Childs and Next, skipping
				// null and empty-or-default children. Each child's string key goes through
				// int.Parse, which throws FormatException for a non-numeric key. Assignment by
				// indexer lets a later child overwrite an earlier one with the same parsed key:
				// keys "1" and "01" leave a single entry holding the later value.
				for(var iter = model["exchangeItemId"].Childs; iter != null; iter = iter.Next) {
					var curModel = iter.model;
					if(curModel != null && !ElmenexHelpers.IsEmptyOrDefault(curModel)) {
						result.exchangeItemId[int.Parse(curModel.Key)] = curModel.Container.IntValue;
					}
				}
			}

			// buyInItemId goes through the same clear, null-check and child walk as exchangeItemId
			// above.
			if(result.buyInItemId != null) {
				result.buyInItemId.Clear();
			} else {
				result.buyInItemId = new Dictionary<int, int>();
			}
			if(model["buyInItemId"] != null) {
				for(var iter = model["buyInItemId"].Childs; iter != null; iter = iter.Next) {
					var curModel = iter.model;
					if(curModel != null && !ElmenexHelpers.IsEmptyOrDefault(curModel)) {
						result.buyInItemId[int.Parse(curModel.Key)] = curModel.Container.IntValue;
					}
				}
			}
			// pictureAssetName is only assigned on this path, never published.
			result.pictureAssetName = ElmenexHelpers.GetContainer(model["pictureAssetName"]).StringValue;
			result.storeGroupId = ElmenexHelpers.GetContainer(model["storeGroupId"]).IntValue;
		}
		
		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.MoneyTypes();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.MoneyTypes)obj;
			UpdateInternal(value, model);
		}

		/// <summary>
		/// The TreeNode path fills the same dictionaries from ExtractNode and accepts either a
		/// dictionary-shaped or a list-shaped node for each.
		/// </summary>
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.MoneyTypes result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.code = ElmenexHelpers.ExtractInt(model, "code", 0);
			result.label = ElmenexHelpers.ExtractString(model, "label", null);
			result.itemId = ElmenexHelpers.ExtractInt(model, "itemId", 0);

			if(result.exchangeItemId != null) {
				result.exchangeItemId.Clear();
			} else {
				result.exchangeItemId = new Dictionary<int, int>();
			}
			{
				// When ExtractNode yields null for exchangeItemId, nothing is added and the
				// dictionary stays cleared and empty.
				var mExchangeItemId = ElmenexHelpers.ExtractNode(model, "exchangeItemId", null);
				if(mExchangeItemId != null) {
					{var modelDict = mExchangeItemId.DictionaryValue;
						if(modelDict != null) {
							foreach(var kv in modelDict) {
								// Keys are parsed with int.Parse and inserted with Add. A
								// non-numeric key throws FormatException, and two keys that parse
								// to the same int, such as "2" and "02", throw ArgumentException.
								// This differs from the overwriting indexer on the LuasrvModel
								// path.
								result.exchangeItemId.Add(int.Parse(kv.Key), kv.Value.IntValue);
							}
						}
						else {
							// For a list-shaped node each element's position becomes its key: a
							// list [5, 7] yields {0: 5, 1: 7}.
							var modelList = mExchangeItemId.ListValue;
							for(var i = 0; i < modelList.Count; ++i) {
								result.exchangeItemId.Add(i, modelList[i].IntValue);
							}
						}
					}
				}
			}

			// buyInItemId repeats the same clear-then-fill sequence, with the same
			// dictionary-or-list handling and the same Add behaviour.
			if(result.buyInItemId != null) {
				result.buyInItemId.Clear();
			} else {
				result.buyInItemId = new Dictionary<int, int>();
			}
			{
				var mBuyInItemId = ElmenexHelpers.ExtractNode(model, "buyInItemId", null);
				if(mBuyInItemId != null) {
					{var modelDict = mBuyInItemId.DictionaryValue;
						if(modelDict != null) {
							foreach(var kv in modelDict) {
								result.buyInItemId.Add(int.Parse(kv.Key), kv.Value.IntValue);
							}
						}
						else {
							var modelList = mBuyInItemId.ListValue;
							for(var i = 0; i < modelList.Count; ++i) {
								result.buyInItemId.Add(i, modelList[i].IntValue);
							}
						}
					}
				}
			}
			result.pictureAssetName = ElmenexHelpers.ExtractString(model, "pictureAssetName", null);
			// pictureAssetName is published right after it is read; this path alone publishes it.
			PublishAssetName(result.pictureAssetName);
			result.storeGroupId = ElmenexHelpers.ExtractInt(model, "storeGroupId", 0);
		}
	}

	/// <summary>
	/// News is filled field by field. The TreeNode path also publishes pictureAsset and parses
	/// visibleCondition through GoBJsTree.
	/// </summary>
	public sealed class NewsSerializer : ValueObjectSerializer {

		public NewsSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.News();
			UpdateInternal(obj, model);
			return obj;
		}
		
		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.News)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.News result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.titleColor = ElmenexHelpers.GetContainer(model["titleColor"]).StringValue;
			result.text = ElmenexHelpers.GetContainer(model["text"]).StringValue;
			// unixTime is read as a double on both paths, not as an int.
			result.unixTime = ElmenexHelpers.GetContainer(model["unixTime"]).DoubleValue;
			result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
			result.isPinned = ElmenexHelpers.GetContainer(model["isPinned"]).BoolValue;
		}

		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.News();
			UpdateInternal(obj, model);
			return obj;
		}
		
		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.News)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.News result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.titleColor = ElmenexHelpers.ExtractString(model, "titleColor", null);
			result.text = ElmenexHelpers.ExtractString(model, "text", null);
			result.unixTime = ElmenexHelpers.ExtractDouble(model, "unixTime", 0.0);
			result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset", null);
			// PublishAssetName runs right after pictureAsset is assigned, so it gets the value
			// just read.
			PublishAssetName(result.pictureAsset);
			// visibleCondition is assigned only on this path. It is the raw visibleCondition node
			// passed through GoBJsTree.Get().ParseAsBlindTree.
			result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));
			result.isPinned = ElmenexHelpers.ExtractBool(model, "isPinned", false);
		}
	}

	/// <summary>
	/// OfferCollage reads only id, title and gdFilter, the same way on both paths, with no asset
	/// publishing or tree parsing.
	/// </summary>
	public sealed class OfferCollageSerializer : ValueObjectSerializer {
		
		public OfferCollageSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.OfferCollage();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferCollage)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferCollage result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.gdFilter = ElmenexHelpers.GetContainer(model["gdFilter"]).StringValue;
		}
		
		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.OfferCollage();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferCollage)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferCollage result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.gdFilter = ElmenexHelpers.ExtractString(model, "gdFilter", null);
		}
	}

	/// <summary>
	/// OfferRewards combines text fields, flags, three published asset names and two parsed trees,
	/// impact and visibleCondition. Only the TreeNode path sets the trees and publishes the asset
	/// names.
	/// </summary>
	public sealed class OfferRewardsSerializer : ValueObjectSerializer {

		public OfferRewardsSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.OfferRewards();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferRewards)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferRewards result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.rewardVideoTitleDesc = ElmenexHelpers.GetContainer(model["rewardVideoTitleDesc"]).StringValue;
			result.rewardVideoStartText = ElmenexHelpers.GetContainer(model["rewardVideoStartText"]).StringValue;
			result.rewardVideoEndText = ElmenexHelpers.GetContainer(model["rewardVideoEndText"]).StringValue;
			result.rewardVideoDontShowPopUp = ElmenexHelpers.GetContainer(model["rewardVideoDontShowPopUp"]).BoolValue;
			result.rewardVideoEndIcon = ElmenexHelpers.GetContainer(model["rewardVideoEndIcon"]).StringValue;
			result.rewardVideoStartIcon = ElmenexHelpers.GetContainer(model["rewardVideoStartIcon"]).StringValue;
			result.rewardVideoBackGround = ElmenexHelpers.GetContainer(model["rewardVideoBackGround"]).StringValue;
			result.rewardVideoTitleDescEnd = ElmenexHelpers.GetContainer(model["rewardVideoTitleDescEnd"]).StringValue;
			// rewardVideoTimeWait is the only double. Every other non-string field in OfferRewards
			// is an int or a bool.
			result.rewardVideoTimeWait = ElmenexHelpers.GetContainer(model["rewardVideoTimeWait"]).DoubleValue;
			result.rewardVideoDontShowEndPopUp = ElmenexHelpers.GetContainer(model["rewardVideoDontShowEndPopUp"]).BoolValue;
			result.itemId = ElmenexHelpers.GetContainer(model["itemId"]).IntValue;
			result.chatDecorationId = ElmenexHelpers.GetContainer(model["chatDecorationId"]).IntValue;
		}
		
		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.OfferRewards();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferRewards)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferRewards result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.code = ElmenexHelpers.ExtractString(model, "code", null);
			// impact comes from the raw impact node through ParseAsBlindTree on the GoBJsTree
			// singleton; the LuasrvModel path never sets it.
			result.impact = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "impact", null));
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.rewardVideoTitleDesc = ElmenexHelpers.ExtractString(model, "rewardVideoTitleDesc", null);
			result.rewardVideoStartText = ElmenexHelpers.ExtractString(model, "rewardVideoStartText", null);
			result.rewardVideoEndText = ElmenexHelpers.ExtractString(model, "rewardVideoEndText", null);
			result.rewardVideoDontShowPopUp = ElmenexHelpers.ExtractBool(model, "rewardVideoDontShowPopUp", false);
			result.rewardVideoEndIcon = ElmenexHelpers.ExtractString(model, "rewardVideoEndIcon", null);
			// Each of the three icon and background names is published immediately after it is
			// assigned, so PublishAssetName always sees the freshly read value.
			PublishAssetName(result.rewardVideoEndIcon);
			result.rewardVideoStartIcon = ElmenexHelpers.ExtractString(model, "rewardVideoStartIcon", null);
			PublishAssetName(result.rewardVideoStartIcon);
			result.rewardVideoBackGround = ElmenexHelpers.ExtractString(model, "rewardVideoBackGround", null);
			PublishAssetName(result.rewardVideoBackGround);
			result.rewardVideoTitleDescEnd = ElmenexHelpers.ExtractString(model, "rewardVideoTitleDescEnd", null);
			result.rewardVideoTimeWait = ElmenexHelpers.ExtractDouble(model, "rewardVideoTimeWait", 0.0);
			result.rewardVideoDontShowEndPopUp = ElmenexHelpers.ExtractBool(model, "rewardVideoDontShowEndPopUp", false);
			// visibleCondition is parsed the same way as impact and likewise has no counterpart on
			// the LuasrvModel path.
			result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));
			result.itemId = ElmenexHelpers.ExtractInt(model, "itemId", 0);
			result.chatDecorationId = ElmenexHelpers.ExtractInt(model, "chatDecorationId", 0);
		}
	}

	/// <summary>
	/// OfferVisualCategories reads id, title, code and pictureAsset. Only the TreeNode path
	/// publishes pictureAsset.
	/// </summary>
	public sealed class OfferVisualCategoriesSerializer : ValueObjectSerializer {

		public OfferVisualCategoriesSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.OfferVisualCategories();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferVisualCategories)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferVisualCategories result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).StringValue;
			result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
		}

		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.OfferVisualCategories();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.OfferVisualCategories)obj;
			UpdateInternal(value, model);
		}
		
		private void UpdateInternal(global::GARDETOR.GOB.Codegen.OfferVisualCategories result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.code = ElmenexHelpers.ExtractString(model, "code", null);
			result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset", null);
			PublishAssetName(result.pictureAsset);
		}
	}

	/// <summary>
	/// PartyMember combines two scalar fields with a nested ChatDataVO read from the userMiniData
	/// key. Every fill ends by calling OnDeserialize on the result.
	/// </summary>
	public sealed class PartyMemberSerializer : ValueObjectSerializer {
		
		public PartyMemberSerializer() {
			
		}
		
		public override object Deserialize(LuasrvModel<TreeNode, int> model)	{
			var obj = new global::GARDETOR.GOB.Codegen.PartyMember();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model) {
			var value = (global::GARDETOR.GOB.Codegen.PartyMember)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.PartyMember result, LuasrvModel<TreeNode, int> model) {
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.online = ElmenexHelpers.GetContainer(model["online"]).BoolValue;
			{
				// An existing chatData is updated in place through the base Update<T>; otherwise a
				// new one is built with Deserialize<T>. An empty or default userMiniData entry
				// sets chatData to null.
				var mChatData = model["userMiniData"];
				if(!ElmenexHelpers.IsEmptyOrDefault(mChatData)) {
					if(result.chatData != null) {
						Update<global::GARDETOR.GOB.Codegen.ChatDataVO>(result.chatData, mChatData);
					} else {
						result.chatData = Deserialize<global::GARDETOR.GOB.Codegen.ChatDataVO>(mChatData);
					}
				} else {
					result.chatData = null;
				}
			}
			// OnDeserialize is called last, after id, online and chatData have all been assigned.
			// It therefore sees the filled object after both a fresh build and a repeated update.
			result.OnDeserialize();
		}
		
		public override object Deserialize(TreeNode model) {
			var obj = new global::GARDETOR.GOB.Codegen.PartyMember();
			UpdateInternal(obj, model);
			return obj;
		}

		public override void Update(object obj, TreeNode model) {
			var value = (global::GARDETOR.GOB.Codegen.PartyMember)obj;
			UpdateInternal(value, model);
		}

		private void UpdateInternal(global::GARDETOR.GOB.Codegen.PartyMember result, TreeNode model) {
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.online = ElmenexHelpers.ExtractBool(model, "online", false);
			{
				// chatData is cleared only when ExtractNode yields null. Unlike the LuasrvModel
				// path, there is no IsEmptyOrDefault check here.
				var mChatData = ElmenexHelpers.ExtractNode(model, "userMiniData", null);
				if(mChatData != null) {
					if(result.chatData != null) {
						Update<global::GARDETOR.GOB.Codegen.ChatDataVO>(result.chatData, mChatData);
					} else {
						result.chatData = Deserialize<global::GARDETOR.GOB.Codegen.ChatDataVO>(mChatData);
					}
				} else {
					result.chatData = null;
				}
			}
			// As on the LuasrvModel path, OnDeserialize runs only after every field, including the
			// nested chatData, has been assigned.
			result.OnDeserialize();
		}
	}
}
