/*
 * Fills a UserTaskGoals object from either a LuasrvModel tree or a TreeNode, through Deserialize
 * for a new object or Update for an existing one. Scalar fields are copied one per key, and then
 * the cost map is rebuilt from the "cost" key. Map keys arrive as strings and are turned into ints
 * with Int32.Parse, so a key that is not a decimal integer throws FormatException. The two paths
 * resolve clashing keys differently: the LuasrvModel path writes through the indexer, while the
 * TreeNode path uses Add.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen{
public sealed class UserTaskGoalsSerializer: ValueObjectSerializer{
	public UserTaskGoalsSerializer(){
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserTaskGoals result = new UserTaskGoals();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserTaskGoals result = ((UserTaskGoals)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTaskGoals result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		result.taskId = ElmenexHelpers.GetContainer(model["taskId"]).IntValue;
		result.counterFactor = ElmenexHelpers.GetContainer(model["counterFactor"]).DoubleValue;
		result.counterFormat = ElmenexHelpers.GetContainer(model["counterFormat"]).StringValue;
		result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
		result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
		result.optional = ElmenexHelpers.GetContainer(model["optional"]).BoolValue;
		result.hintLabel = ElmenexHelpers.GetContainer(model["hintLabel"]).StringValue;
		result.hintCounter = ElmenexHelpers.GetContainer(model["hintCounter"]).IntValue;
		result.clientData = ElmenexHelpers.GetContainer(model["clientData"]).StringValue;
		// cost is cleared in place so a caller's reference to the same dictionary stays valid and
		// holds only the new entries.
		if( result.cost != null ){ result.cost.Clear(); } else { result.cost = new Dictionary<System.Int32, System.Int32>(); }
		if(model["cost"] != null )
			for( var iter = model["cost"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				// Children that are null or for which IsEmptyOrDefault is true leave no entry in
				// cost.
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					// Writing through the indexer means two keys that parse to the same int, such
					// as "1" and "01", leave whichever comes later in the chain instead of
					// throwing.
					result.cost[System.Int32.Parse(imodel.Key)] = imodel.Container.IntValue; }
			}
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTaskGoals result = new UserTaskGoals();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserTaskGoals result = ((UserTaskGoals)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserTaskGoals result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		result.taskId = ElmenexHelpers.ExtractInt(model, "taskId", 0);
		result.counterFactor = ElmenexHelpers.ExtractDouble(model, "counterFactor", 0d);
		result.counterFormat = ElmenexHelpers.ExtractString(model, "counterFormat", null);
		result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
		result.title = ElmenexHelpers.ExtractString(model, "title", null);
		result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
		result.description = ElmenexHelpers.ExtractString(model, "description", null);
		result.optional = ElmenexHelpers.ExtractBool(model, "optional", false);
		result.hintLabel = ElmenexHelpers.ExtractString(model, "hintLabel", null);
		result.hintCounter = ElmenexHelpers.ExtractInt(model, "hintCounter", 0);
		result.clientData = ElmenexHelpers.ExtractString(model, "clientData", null);
		if( result.cost != null ){ result.cost.Clear(); } else { result.cost = new Dictionary<System.Int32, System.Int32>(); }
		var r_cost = ElmenexHelpers.ExtractNode(model, "cost", null);
		if(r_cost != null){
			// A dictionary-shaped node is tried first; here the same "1" and "01" pair would make
			// Add throw ArgumentException on the second key.
			var dict = r_cost.DictionaryValue;
			if(dict != null){
				foreach(var keyValuePair in dict){
					result.cost.Add(System.Int32.Parse(keyValuePair.Key), keyValuePair.Value.IntValue);}
			}
			else{
				// When there is no dictionary, the list positions become the keys: a list [5, 7]
				// produces cost {0: 5, 1: 7}.
				var iter = r_cost.ListValue as IList<TreeNode>;
				for( int i=0;i<iter.Count;++i ){
					result.cost.Add(i, iter[i].IntValue); }
			}
		}
	}
}
}
