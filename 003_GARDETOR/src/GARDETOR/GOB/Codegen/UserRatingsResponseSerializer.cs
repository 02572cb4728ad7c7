/*
 * Fills a UserRatingsResponse from either a LuasrvModel tree or a TreeNode. It holds a list of
 * UserRatingsItem entries in data, an int place, and one UserRatingsItem in myRatingObject. On
 * each call the data list is cleared and refilled with newly deserialized items. myRatingObject is
 * updated in place when it already exists and the input supplies one. Deserialize and Update both
 * pass through the matching UpdateInternal.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class UserRatingsResponseSerializer : ValueObjectSerializer
	{
		public UserRatingsResponseSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new UserRatingsResponse();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (UserRatingsResponse)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsResponse result, LuasrvModel<TreeNode, int> model)
		{
			// Clearing keeps the same List instance, so code already holding it sees the refreshed
			// items.
			if (result.data != null) {
				result.data.Clear();
			}
			else {
				result.data = new List<UserRatingsItem>();
			}
			if (model["data"] != null) {
				for (var child = model["data"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					// Children that IsEmptyOrDefault reports as empty are skipped, so the list can
					// end up shorter than the number of child nodes.
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						result.data.Add(ValueObjectSerializer.Deserialize<UserRatingsItem>(childValue));
					}
				}
			}
			result.place = ElmenexHelpers.GetContainer(model["place"]).IntValue;
			var _myRatingObject = model["myRatingObject"];
			// An empty or default node sets myRatingObject to null instead of leaving the old
			// value in place.
			if (!(ElmenexHelpers.IsEmptyOrDefault(_myRatingObject))) {
				if (result.myRatingObject != null) {
					ValueObjectSerializer.Update<UserRatingsItem>(result.myRatingObject, _myRatingObject);
				} else {
					result.myRatingObject = ValueObjectSerializer.Deserialize<UserRatingsItem>(_myRatingObject);
				}
			} else {
				result.myRatingObject = null;
			}
		}

		//TreeNode overriden methods
		public override object Deserialize (TreeNode model)
		{
			var result = new UserRatingsResponse();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update (object obj, TreeNode model)
		{
			var result = (UserRatingsResponse)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserRatingsResponse result, TreeNode model)
		{
			if (result.data != null) {
				result.data.Clear();
			}
			else {
				result.data = new List<UserRatingsItem>();
			}
			var data = model.ExtractNode("data");
			if (data != null) {
				// This path checks for list form first. In map form only the values are kept and
				// the keys are dropped, so the item order follows the dictionary's enumeration
				// order.
				var _dataList = data.ListValue;
				if (_dataList != null) {
					for (int i=0; i<_dataList.Count; i++) {
						result.data.Add(ValueObjectSerializer.Deserialize<UserRatingsItem>(_dataList[i]));
					}
				} else {
					var _dataMap = data.DictionaryValue;
					foreach (var pair in _dataMap) {
						result.data.Add(ValueObjectSerializer.Deserialize<UserRatingsItem>(pair.Value));
					}
				}
			}
			result.place = model.ExtractInt("place", 0);
			var myRatingObject = model.ExtractNode("myRatingObject");
			// Only a missing node clears myRatingObject here; a non-null but empty node still goes
			// through Update or Deserialize.
			if (myRatingObject != null) {
				if (result.myRatingObject != null) {
					ValueObjectSerializer.Update<UserRatingsItem>(result.myRatingObject, myRatingObject);
				} else {
					result.myRatingObject = ValueObjectSerializer.Deserialize<UserRatingsItem>(myRatingObject);
				}
			} else {
				result.myRatingObject = null;
			}
		}
	}
}
