/*
 * Fills a UserTaskData object from either a LuasrvModel tree or a TreeNode, through Deserialize
 * for a new object or Update for an existing one. Both UpdateInternal overloads read the same keys
 * in the same order. The goals list is rebuilt from the "taskGoalsCL" key, and each element is
 * turned into a UserTaskData.GoalData by the base class's generic Deserialize. The template id is
 * read from the nested "id" inside "tpl" rather than from the top level.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen{
public sealed class UserTaskDataSerializer: ValueObjectSerializer{
	public UserTaskDataSerializer(){
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserTaskData result = new UserTaskData();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		// Update assumes obj is already a UserTaskData; the cast throws InvalidCastException
		// otherwise.
		UserTaskData result = ((UserTaskData)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTaskData result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		// Clearing rather than replacing keeps the same goals list instance across updates, so
		// older GoalData entries are dropped and new ones appended.
		if( result.goals != null ){ result.goals.Clear(); } else { result.goals = new List<UserTaskData.GoalData>(); }
		if(model["taskGoalsCL"] != null )
			for( var iter = model["taskGoalsCL"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					// Each accepted child is deserialized into a new GoalData; nothing from the
					// previous goal objects is reused.
					result.goals.Add(Deserialize<UserTaskData.GoalData>(imodel));}
			}
		// When "tpl" is absent from the model, tplId is set to 0 without indexing into it;
		// otherwise its nested "id" is read.
		result.tplId = model["tpl"] != null ? ElmenexHelpers.GetContainer(model["tpl"]["id"]).IntValue : 0;
		result.finished = ElmenexHelpers.GetContainer(model["finished"]).DoubleValue;
		result.cdTime = ElmenexHelpers.GetContainer(model["cdTime"]).DoubleValue;
		// The source key is spelled "canceled" while the target field is cancelled; both paths use
		// this same key.
		result.cancelled = ElmenexHelpers.GetContainer(model["canceled"]).BoolValue;
		result.expireTime = ElmenexHelpers.GetContainer(model["expireTime"]).DoubleValue;
		result.reachTime = ElmenexHelpers.GetContainer(model["reachTime"]).DoubleValue;
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTaskData result = new UserTaskData();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTaskData result = ((UserTaskData)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTaskData result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
		if( result.goals != null ){ result.goals.Clear(); } else { result.goals = new List<UserTaskData.GoalData>(); }
		var r_goals = ElmenexHelpers.ExtractNode(model, "taskGoalsCL", null);
		if(r_goals != null){
			// Goals are read by index when the node holds a list, and otherwise from the values of
			// its dictionary, in its enumeration order.
			var iter = r_goals.ListValue as IList<TreeNode>;
			if(iter != null)
				for( int i=0;i<iter.Count;++i ){
					result.goals.Add(Deserialize<UserTaskData.GoalData>(iter[i]));}
			else{
				var dict = r_goals.DictionaryValue;
				foreach(var keyValuePair in dict){
					result.goals.Add(Deserialize<UserTaskData.GoalData>(keyValuePair.Value));}
			}
		}
		// ExtractNodeSafe fetches the "tpl" node, and ExtractInt then reads "id" from it with 0
		// passed as the default.
		result.tplId = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "tpl"), "id", 0);
		result.finished = ElmenexHelpers.ExtractDouble(model, "finished", 0d);
		result.cdTime = ElmenexHelpers.ExtractDouble(model, "cdTime", 0d);
		result.cancelled = ElmenexHelpers.ExtractBool(model, "canceled", false);
		result.expireTime = ElmenexHelpers.ExtractDouble(model, "expireTime", 0d);
		result.reachTime = ElmenexHelpers.ExtractDouble(model, "reachTime", 0d);
	}
}
}
