/*
 * Fills a UserLevelSteps object from either of two input shapes: a LuasrvModel tree of linked
 * child nodes, or a TreeNode. Deserialize creates a new instance and Update casts an existing one,
 * and both pass it to the matching UpdateInternal overload, so the same object can be refreshed in
 * place many times. Each pass overwrites the scalar fields and clears and refills the five
 * dictionaries, keeping the existing dictionary instances. The two impact fields are handed to the
 * shared GoBJsTree parser. Numeric map keys go through int.Parse, so a key that is not a number
 * throws FormatException.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class UserLevelStepsSerializer : ValueObjectSerializer
	{
		public UserLevelStepsSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new UserLevelSteps();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// If obj is not a UserLevelSteps the cast throws InvalidCastException; a null obj
			// passes the cast and then fails on the first field write in UpdateInternal.
			var result = (UserLevelSteps)obj;
			this.UpdateInternal(result, model);
		}

		/// <summary>
		/// The LuasrvModel path writes map entries through the indexer, so a repeated key
		/// overwrites the earlier one. The TreeNode overload below uses Add, which throws on a
		/// repeated key instead.
		/// </summary>
		private void UpdateInternal(UserLevelSteps result, LuasrvModel<TreeNode, int> model)
		{
			// Scalars get no null check on the node, unlike the dictionaries below; whatever
			// GetContainer yields is assigned on every call.
			result.levelTypeId = ElmenexHelpers.GetContainer(model["levelTypeId"]).IntValue;
			// The dictionary is cleared rather than replaced, so code already holding this
			// reference sees the new contents, and keys missing from the new model do not survive.
			if (result.moneyReward != null) {
				result.moneyReward.Clear();
			}
			else {
				result.moneyReward = new Dictionary<int, int>();
			}
			if (model["moneyReward"] != null) {
				// Walks the child list through Childs and Next. A child that IsEmptyOrDefault
				// reports as empty is skipped, so that key is absent from the map rather than
				// stored with a zero value.
				for (var child = model["moneyReward"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						// The child's Key is text, so "3" becomes key 3. If a later key fails to
						// parse, the fields assigned before it keep their new values and the rest
						// keep their old ones.
						result.moneyReward[int.Parse(childValue.Key)] = childValue.Container.IntValue;
					}
				}
			}
			// The impact fields are replaced outright on each call, not merged, and are parsed by
			// the single instance returned from GoBJsTree.Get().
			result.levelUpImpact = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.GetContainer(model["levelUpImpact"]));
			result.levelDownImpact = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.GetContainer(model["levelDownImpact"]));
			if (result.descriptionAssetName != null) {
				result.descriptionAssetName.Clear();
			}
			else {
				result.descriptionAssetName = new Dictionary<string, string>();
			}
			if (model["descriptionAssetName"] != null) {
				for (var child = model["descriptionAssetName"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						// These keys are strings and are stored as given, with no parsing.
						result.descriptionAssetName[childValue.Key] = childValue.Container.StringValue;
					}
				}
			}
			if (result.promiseReward != null) {
				result.promiseReward.Clear();
			}
			else {
				result.promiseReward = new Dictionary<int, string>();
			}
			if (model["promiseReward"] != null) {
				for (var child = model["promiseReward"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						result.promiseReward[int.Parse(childValue.Key)] = childValue.Container.StringValue;
					}
				}
			}
			if (result.stepUp != null) {
				result.stepUp.Clear();
			}
			else {
				result.stepUp = new Dictionary<int, int>();
			}
			if (model["stepUp"] != null) {
				for (var child = model["stepUp"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						result.stepUp[int.Parse(childValue.Key)] = childValue.Container.IntValue;
					}
				}
			}
			if (result.unlockItems != null) {
				result.unlockItems.Clear();
			}
			else {
				result.unlockItems = new Dictionary<int, string>();
			}
			if (model["unlockItems"] != null) {
				for (var child = model["unlockItems"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						result.unlockItems[int.Parse(childValue.Key)] = childValue.Container.StringValue;
					}
				}
			}
			if (result.rewardItems != null) {
				result.rewardItems.Clear();
			}
			else {
				result.rewardItems = new Dictionary<int, string>();
			}
			if (model["rewardItems"] != null) {
				for (var child = model["rewardItems"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						result.rewardItems[int.Parse(childValue.Key)] = childValue.Container.StringValue;
					}
				}
			}
			// id, level and exp are written last, so an exception in any map above leaves them
			// holding their previous values.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.level = ElmenexHelpers.GetContainer(model["level"]).IntValue;
			result.exp = ElmenexHelpers.GetContainer(model["exp"]).IntValue;
		}

		//TreeNode overriden methods
		public override object Deserialize (TreeNode model)
		{
			var result = new UserLevelSteps();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update (object obj, TreeNode model)
		{
			var result = (UserLevelSteps)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserLevelSteps result, TreeNode model)
		{
			result.levelTypeId = model.ExtractInt("levelTypeId", 0);
			if (result.moneyReward != null) {
				result.moneyReward.Clear();
			}
			else {
				result.moneyReward = new Dictionary<int, int>();
			}
			// A node in map form has its keys parsed to int. Any other node is read as a list and
			// each position becomes its key, so [100, 250] yields {0:100, 1:250}.
			var moneyReward = model.ExtractNode("moneyReward");
			if (moneyReward != null) {
				var _moneyRewardMap = moneyReward.DictionaryValue;
				if (_moneyRewardMap != null) {
					foreach (var pair in _moneyRewardMap) {
						// Add throws ArgumentException on a repeated key, and two different
						// strings can parse to the same int: "1" and "01" both give 1.
						result.moneyReward.Add(int.Parse(pair.Key), pair.Value.IntValue);
					}
				} else {
					var _moneyRewardList = moneyReward.ListValue;
					for (int i=0; i<_moneyRewardList.Count; i++) {
						result.moneyReward.Add(i, _moneyRewardList[i].IntValue);
					}
				}
			}
			result.levelUpImpact = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(model.ExtractNode("levelUpImpact"));
			result.levelDownImpact = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(model.ExtractNode("levelDownImpact"));
			if (result.descriptionAssetName != null) {
				result.descriptionAssetName.Clear();
			}
			else {
				result.descriptionAssetName = new Dictionary<string, string>();
			}
			var descriptionAssetName = model.ExtractNode("descriptionAssetName");
			if (descriptionAssetName != null) {
				var _descriptionAssetNameMap = descriptionAssetName.DictionaryValue;
				if (_descriptionAssetNameMap != null) {
					foreach (var pair in _descriptionAssetNameMap) {
						result.descriptionAssetName.Add(pair.Key, pair.Value.StringValue);
					}
				} else {
					var _descriptionAssetNameList = descriptionAssetName.ListValue;
					for (int i=0; i<_descriptionAssetNameList.Count; i++) {
						// List positions become string keys here, so ["a","b"] yields
						// {"0":"a","1":"b"}.
						result.descriptionAssetName.Add(i.ToString(), _descriptionAssetNameList[i].StringValue);
					}
				}
			}
			if (result.promiseReward != null) {
				result.promiseReward.Clear();
			}
			else {
				result.promiseReward = new Dictionary<int, string>();
			}
			var promiseReward = model.ExtractNode("promiseReward");
			if (promiseReward != null) {
				var _promiseRewardMap = promiseReward.DictionaryValue;
				if (_promiseRewardMap != null) {
					foreach (var pair in _promiseRewardMap) {
						result.promiseReward.Add(int.Parse(pair.Key), pair.Value.StringValue);
					}
				} else {
					var _promiseRewardList = promiseReward.ListValue;
					for (int i=0; i<_promiseRewardList.Count; i++) {
						result.promiseReward.Add(i, _promiseRewardList[i].StringValue);
					}
				}
			}
			if (result.stepUp != null) {
				result.stepUp.Clear();
			}
			else {
				result.stepUp = new Dictionary<int, int>();
			}
			var stepUp = model.ExtractNode("stepUp");
			if (stepUp != null) {
				var _stepUpMap = stepUp.DictionaryValue;
				if (_stepUpMap != null) {
					foreach (var pair in _stepUpMap) {
						result.stepUp.Add(int.Parse(pair.Key), pair.Value.IntValue);
					}
				} else {
					var _stepUpList = stepUp.ListValue;
					for (int i=0; i<_stepUpList.Count; i++) {
						result.stepUp.Add(i, _stepUpList[i].IntValue);
					}
				}
			}
			if (result.unlockItems != null) {
				result.unlockItems.Clear();
			}
			else {
				result.unlockItems = new Dictionary<int, string>();
			}
			var unlockItems = model.ExtractNode("unlockItems");
			if (unlockItems != null) {
				var _unlockItemsMap = unlockItems.DictionaryValue;
				if (_unlockItemsMap != null) {
					foreach (var pair in _unlockItemsMap) {
						result.unlockItems.Add(int.Parse(pair.Key), pair.Value.StringValue);
					}
				} else {
					var _unlockItemsList = unlockItems.ListValue;
					for (int i=0; i<_unlockItemsList.Count; i++) {
						result.unlockItems.Add(i, _unlockItemsList[i].StringValue);
					}
				}
			}
			if (result.rewardItems != null) {
				result.rewardItems.Clear();
			}
			else {
				result.rewardItems = new Dictionary<int, string>();
			}
			var rewardItems = model.ExtractNode("rewardItems");
			if (rewardItems != null) {
				var _rewardItemsMap = rewardItems.DictionaryValue;
				if (_rewardItemsMap != null) {
					foreach (var pair in _rewardItemsMap) {
						result.rewardItems.Add(int.Parse(pair.Key), pair.Value.StringValue);
					}
				} else {
					var _rewardItemsList = rewardItems.ListValue;
					for (int i=0; i<_rewardItemsList.Count; i++) {
						result.rewardItems.Add(i, _rewardItemsList[i].StringValue);
					}
				}
			}
			result.id = model.ExtractInt("id", 0);
			result.level = model.ExtractInt("level", 0);
			result.exp = model.ExtractInt("exp", 0);
		}
	}
}
