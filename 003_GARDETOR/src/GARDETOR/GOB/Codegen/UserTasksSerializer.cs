/*
 * Fills a UserTasks object from either a LuasrvModel tree or a TreeNode, through Deserialize for a
 * new object or Update for an existing one. Most fields are single values copied per key. Three
 * collections are rebuilt each time, after being emptied in place: the int-keyed maps rewards and
 * rerollCost, and the groups list. The TreeNode path does more than the LuasrvModel path. It also
 * parses visibleCondition and cancelCondition through GoBJsTree, and it passes the pictureAsset,
 * prizeIconAsset and pictureBackgroundLastDay strings to PublishAssetName. The LuasrvModel path
 * reads neither condition, so an Update through it leaves both as they were.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen{
public sealed class UserTasksSerializer: ValueObjectSerializer{
	public UserTasksSerializer(){
	}
	/// <summary>
	/// A new UserTasks filled by the LuasrvModel path keeps whatever visibleCondition and
	/// cancelCondition it starts with, since that overload never assigns them.
	/// </summary>
	public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserTasks result = new UserTasks();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		// The cast throws InvalidCastException when obj is not a UserTasks, before any field is
		// written.
		UserTasks result = ((UserTasks)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTasks result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
		result.grouping = ElmenexHelpers.GetContainer(model["grouping"]).IntValue;
		result.pictureAsset = ElmenexHelpers.GetContainer(model["pictureAsset"]).StringValue;
		result.prizeIconAsset = ElmenexHelpers.GetContainer(model["prizeIconAsset"]).StringValue;
		result.rewardText = ElmenexHelpers.GetContainer(model["rewardText"]).StringValue;
		result.rewardItemId = ElmenexHelpers.GetContainer(model["rewardItemId"]).IntValue;
		result.tutorialButtonLabel = ElmenexHelpers.GetContainer(model["tutorialButtonLabel"]).StringValue;
		result.isTutorial = ElmenexHelpers.GetContainer(model["isTutorial"]).BoolValue;
		result.customMainColor = ElmenexHelpers.GetContainer(model["customMainColor"]).StringValue;
		result.customSecondaryColor = ElmenexHelpers.GetContainer(model["customSecondaryColor"]).StringValue;
		result.taskFinishClientId = ElmenexHelpers.GetContainer(model["taskFinishClientId"]).IntValue;
		result.optionalPictureAsset = ElmenexHelpers.GetContainer(model["optionalPictureAsset"]).StringValue;
		// rewards maps an int key to a string; the dictionary is reused if present so existing
		// references remain valid.
		if( result.rewards != null ){ result.rewards.Clear(); } else { result.rewards = new Dictionary<System.Int32, System.String>(); }
		if(model["rewards"] != null )
			for( var iter = model["rewards"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					// Keys go through Int32.Parse, so a non-numeric key throws FormatException;
					// the indexer lets a later key that parses to the same int overwrite an
					// earlier one.
					result.rewards[System.Int32.Parse(imodel.Key)] = imodel.Container.StringValue; }
			}
		result.pictureBackgroundLastDay = ElmenexHelpers.GetContainer(model["pictureBackgroundLastDay"]).StringValue;
		// rerollCost follows the same rules as rewards, but its values are ints.
		if( result.rerollCost != null ){ result.rerollCost.Clear(); } else { result.rerollCost = new Dictionary<System.Int32, System.Int32>(); }
		if(model["rerollCost"] != null )
			for( var iter = model["rerollCost"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				// Children that are null or for which IsEmptyOrDefault is true are left out, so
				// the map can have fewer entries than the source.
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					result.rerollCost[System.Int32.Parse(imodel.Key)] = imodel.Container.IntValue; }
			}
		result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		result.typeId = ElmenexHelpers.GetContainer(model["typeId"]).IntValue;
		result.validity = ElmenexHelpers.GetContainer(model["validity"]).IntValue;
		result.reachValidity = ElmenexHelpers.GetContainer(model["reachValidity"]).IntValue;
		result.cancelable = ElmenexHelpers.GetContainer(model["cancelable"]).BoolValue;
		result.assignedText = ElmenexHelpers.GetContainer(model["assignedText"]).StringValue;
		result.reachedText = ElmenexHelpers.GetContainer(model["reachedText"]).StringValue;
		result.impactDescription = ElmenexHelpers.GetContainer(model["impactDescription"]).StringValue;
		result.localNotificationId = ElmenexHelpers.GetContainer(model["localNotificationId"]).IntValue;
		if( result.groups != null ){ result.groups.Clear(); } else { result.groups = new List<System.Int32>(); }
		// groups keeps source order by walking the Childs chain through Next until null.
		if(model["groups"] != null )
			for( var iter = model["groups"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					result.groups.Add(imodel.Container.IntValue);}
			}
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTasks result = new UserTasks();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTasks result = ((UserTasks)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTasks result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		// ExtractNode may pass null here when the key yields null, and whatever ParseAsBlindTree
		// returns for that is stored as the condition.
		result.visibleCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "visibleCondition", null));
		result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
		result.grouping = ElmenexHelpers.ExtractInt(model, "grouping", 0);
		result.pictureAsset = ElmenexHelpers.ExtractString(model, "pictureAsset", null);
		// Each published asset name is sent right after it is read, so the calls happen in field
		// order: pictureAsset, then prizeIconAsset, then pictureBackgroundLastDay.
		PublishAssetName(result.pictureAsset);
		// cancelCondition goes through the same GoBJsTree parser as visibleCondition, fetched
		// again through Get().
		result.cancelCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "cancelCondition", null));
		result.prizeIconAsset = ElmenexHelpers.ExtractString(model, "prizeIconAsset", null);
		PublishAssetName(result.prizeIconAsset);
		result.rewardText = ElmenexHelpers.ExtractString(model, "rewardText", null);
		result.rewardItemId = ElmenexHelpers.ExtractInt(model, "rewardItemId", 0);
		result.tutorialButtonLabel = ElmenexHelpers.ExtractString(model, "tutorialButtonLabel", null);
		result.isTutorial = ElmenexHelpers.ExtractBool(model, "isTutorial", false);
		result.customMainColor = ElmenexHelpers.ExtractString(model, "customMainColor", null);
		result.customSecondaryColor = ElmenexHelpers.ExtractString(model, "customSecondaryColor", null);
		result.taskFinishClientId = ElmenexHelpers.ExtractInt(model, "taskFinishClientId", 0);
		result.optionalPictureAsset = ElmenexHelpers.ExtractString(model, "optionalPictureAsset", null);
		if( result.rewards != null ){ result.rewards.Clear(); } else { result.rewards = new Dictionary<System.Int32, System.String>(); }
		var r_rewards = ElmenexHelpers.ExtractNode(model, "rewards", null);
		if(r_rewards != null){
			// The dictionary form wins when both are possible; Add throws ArgumentException if two
			// keys parse to the same int.
			var dict = r_rewards.DictionaryValue;
			if(dict != null){
				foreach(var keyValuePair in dict){
					result.rewards.Add(System.Int32.Parse(keyValuePair.Key), keyValuePair.Value.StringValue);}
			}
			else{
				// When there is no dictionary, list positions become keys: ["a", "b"] gives
				// rewards {0: "a", 1: "b"}.
				var iter = r_rewards.ListValue as IList<TreeNode>;
				for( int i=0;i<iter.Count;++i ){
					result.rewards.Add(i, iter[i].StringValue); }
			}
		}
		result.pictureBackgroundLastDay = ElmenexHelpers.ExtractString(model, "pictureBackgroundLastDay", null);
		PublishAssetName(result.pictureBackgroundLastDay);
		if( result.rerollCost != null ){ result.rerollCost.Clear(); } else { result.rerollCost = new Dictionary<System.Int32, System.Int32>(); }
		var r_rerollCost = ElmenexHelpers.ExtractNode(model, "rerollCost", null);
		if(r_rerollCost != null){
			// rerollCost checks for a dictionary first, then falls back to a list, in the same way
			// as rewards.
			var dict = r_rerollCost.DictionaryValue;
			if(dict != null){
				foreach(var keyValuePair in dict){
					result.rerollCost.Add(System.Int32.Parse(keyValuePair.Key), keyValuePair.Value.IntValue);}
			}
			else{
				var iter = r_rerollCost.ListValue as IList<TreeNode>;
				// Index keys start at 0, so a list [10, 20, 30] gives rerollCost {0: 10, 1: 20, 2:
				// 30}.
				for( int i=0;i<iter.Count;++i ){
					result.rerollCost.Add(i, iter[i].IntValue); }
			}
		}
		result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
		result.title = ElmenexHelpers.ExtractString(model, "title", null);
		result.typeId = ElmenexHelpers.ExtractInt(model, "typeId", 0);
		result.validity = ElmenexHelpers.ExtractInt(model, "validity", 0);
		result.reachValidity = ElmenexHelpers.ExtractInt(model, "reachValidity", 0);
		result.cancelable = ElmenexHelpers.ExtractBool(model, "cancelable", false);
		result.assignedText = ElmenexHelpers.ExtractString(model, "assignedText", null);
		result.reachedText = ElmenexHelpers.ExtractString(model, "reachedText", null);
		result.impactDescription = ElmenexHelpers.ExtractString(model, "impactDescription", null);
		result.localNotificationId = ElmenexHelpers.ExtractInt(model, "localNotificationId", 0);
		if( result.groups != null ){ result.groups.Clear(); } else { result.groups = new List<System.Int32>(); }
		var r_groups = ElmenexHelpers.ExtractNode(model, "groups", null);
		if(r_groups != null){
			// groups reverses the order of the map fallbacks: a list is tried first, and only then
			// the values of the dictionary, whose keys are dropped.
			var iter = r_groups.ListValue as IList<TreeNode>;
			if(iter != null)
				for( int i=0;i<iter.Count;++i ){
					result.groups.Add(iter[i].IntValue);}
			else{
				var dict = r_groups.DictionaryValue;
				foreach(var keyValuePair in dict){
					result.groups.Add(keyValuePair.Value.IntValue);}
			}
		}
	}
}
}
