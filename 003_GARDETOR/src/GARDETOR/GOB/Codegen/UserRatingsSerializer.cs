/*
 * Fills a UserRatings object from one of two input shapes: a LuasrvModel tree, which is read by
 * string indexer and a linked chain of children, or a TreeNode, which is read through
 * ElmenexHelpers.Extract* calls. Deserialize makes a new object and Update writes into an existing
 * one, and both hand off to the matching UpdateInternal overload. Every field is overwritten on
 * each call, and the finishRewards list is emptied first so it holds only the incoming values.
 * Only the TreeNode path calls PublishAssetName, once each for picture and hudAssetName.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen{
public sealed class UserRatingsSerializer: ValueObjectSerializer{
	public UserRatingsSerializer(){
	}
	/// <summary>
	/// Builds a fresh UserRatings and fills it, so the returned object carries no state from
	/// earlier calls.
	/// </summary>
	public override System.Object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserRatings result = new UserRatings();
		UpdateInternal(result, model);
		return result;
	}
	/// <summary>
	/// Casts obj to UserRatings, so passing any other type throws InvalidCastException before any
	/// field is touched.
	/// </summary>
	public override void Update(System.Object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		UserRatings result = ((UserRatings)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserRatings result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode,System.Int32> model){
		result.visibleTimer = ElmenexHelpers.GetContainer(model["visibleTimer"]).BoolValue;
		// Reuses the existing list by clearing it, so anyone holding a reference to finishRewards
		// sees the new contents rather than a stale copy; it is only allocated when still null.
		if( result.finishRewards != null ){ result.finishRewards.Clear(); } else { result.finishRewards = new List<System.Int32>(); }
		if(model["finishRewards"] != null )
			for( var iter = model["finishRewards"].Childs;iter != null; iter = iter.Next ){
				var imodel = iter.model;
				// Children that are null or for which IsEmptyOrDefault is true are skipped, so
				// this path can yield fewer entries than the source has children.
				if(imodel != null && !ElmenexHelpers.IsEmptyOrDefault(imodel)){
					result.finishRewards.Add(imodel.Container.IntValue);}
			}
		result.noRatingsDescription = ElmenexHelpers.GetContainer(model["noRatingsDescription"]).StringValue;
		result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
		result.eventId = ElmenexHelpers.GetContainer(model["eventId"]).IntValue;
		result.chunked = ElmenexHelpers.GetContainer(model["chunked"]).BoolValue;
		result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
		result.picture = ElmenexHelpers.GetContainer(model["picture"]).StringValue;
		result.hudAssetName = ElmenexHelpers.GetContainer(model["hudAssetName"]).StringValue;
	}
	public override System.Object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserRatings result = new UserRatings();
		UpdateInternal(result, model);
		return result;
	}
	public override void Update(System.Object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		UserRatings result = ((UserRatings)(obj));
		UpdateInternal(result, model);
	}
	private void UpdateInternal(UserRatings result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model){
		result.visibleTimer = ElmenexHelpers.ExtractBool(model, "visibleTimer", false);
		if( result.finishRewards != null ){ result.finishRewards.Clear(); } else { result.finishRewards = new List<System.Int32>(); }
		var r_finishRewards = ElmenexHelpers.ExtractNode(model, "finishRewards", null);
		if(r_finishRewards != null){
			// A list-shaped node is read by index; when ListValue is not an IList<TreeNode>, the
			// values of DictionaryValue are taken instead and their keys are dropped.
			var iter = r_finishRewards.ListValue as IList<TreeNode>;
			if(iter != null)
				for( int i=0;i<iter.Count;++i ){
					result.finishRewards.Add(iter[i].IntValue);}
			else{
				var dict = r_finishRewards.DictionaryValue;
				foreach(var keyValuePair in dict){
					result.finishRewards.Add(keyValuePair.Value.IntValue);}
			}
		}
		result.noRatingsDescription = ElmenexHelpers.ExtractString(model, "noRatingsDescription", null);
		result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
		result.eventId = ElmenexHelpers.ExtractInt(model, "eventId", 0);
		result.chunked = ElmenexHelpers.ExtractBool(model, "chunked", false);
		result.title = ElmenexHelpers.ExtractString(model, "title", null);
		result.picture = ElmenexHelpers.ExtractString(model, "picture", null);
		// PublishAssetName gets each asset string right after it is read, including a null one
		// when the key yields null.
		PublishAssetName(result.picture);
		result.hudAssetName = ElmenexHelpers.ExtractString(model, "hudAssetName", null);
		PublishAssetName(result.hudAssetName);
	}
}
}
