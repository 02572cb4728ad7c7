/*
 * Fills a UserPartyData object from either a LuasrvModel tree or a TreeNode. Deserialize and
 * Update both pass the object to the matching UpdateInternal. The members are read from the input
 * field "membersCL" but stored in partyMembersMap. Each member is built by
 * ValueObjectSerializer.Deserialize<PartyMember>, so every call creates new PartyMember objects
 * rather than updating the old ones in place.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

namespace GARDETOR.GOB.Codegen
{
	public sealed class UserPartyDataSerializer : ValueObjectSerializer
	{
		public UserPartyDataSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new UserPartyData();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (UserPartyData)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserPartyData result, LuasrvModel<TreeNode, int> model)
		{
			// Here id is read as a string, while leaderId, memberId and typeTplId are ints and
			// queueTime is a double.
			result.id = ElmenexHelpers.GetContainer(model["id"]).StringValue;
			result.leaderId = ElmenexHelpers.GetContainer(model["leaderId"]).IntValue;
			result.memberId = ElmenexHelpers.GetContainer(model["memberId"]).IntValue;
			result.typeTplId = ElmenexHelpers.GetContainer(model["typeTplId"]).IntValue;
			result.queueTime = ElmenexHelpers.GetContainer(model["queueTime"]).DoubleValue;
			if (result.partyMembersMap != null) {
				result.partyMembersMap.Clear();
			}
			else {
				result.partyMembersMap = new Dictionary<int, PartyMember>();
			}
			if (model["membersCL"] != null) {
				for (var child = model["membersCL"].Childs; child != null; child = child.Next) {
					var childValue = child.model;
					if (childValue != null && !ElmenexHelpers.IsEmptyOrDefault(childValue)) {
						// Because the map was cleared above, PartyMember objects from a previous
						// update are dropped, and each surviving key gets a newly deserialized
						// one.
						result.partyMembersMap[int.Parse(childValue.Key)] = ValueObjectSerializer.Deserialize<PartyMember>(childValue);
					}
				}
			}
		}

		//TreeNode overriden methods
		public override object Deserialize (TreeNode model)
		{
			var result = new UserPartyData();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update (object obj, TreeNode model)
		{
			var result = (UserPartyData)obj;
			this.UpdateInternal(result, model);
		}

		private void UpdateInternal(UserPartyData result, TreeNode model)
		{
			// For the string field, null is passed as the second argument where the int fields
			// pass 0.
			result.id = model.ExtractString("id", null);
			result.leaderId = model.ExtractInt("leaderId", 0);
			result.memberId = model.ExtractInt("memberId", 0);
			result.typeTplId = model.ExtractInt("typeTplId", 0);
			result.queueTime = model.ExtractDouble("queueTime", 0);
			if (result.partyMembersMap != null) {
				result.partyMembersMap.Clear();
			}
			else {
				result.partyMembersMap = new Dictionary<int, PartyMember>();
			}
			var partyMembersMap = model.ExtractNode("membersCL");
			if (partyMembersMap != null) {
				var _partyMembersMapMap = partyMembersMap.DictionaryValue;
				if (_partyMembersMapMap != null) {
					foreach (var pair in _partyMembersMapMap) {
						// Map keys are parsed to int, and Add throws on a repeated parsed key.
						result.partyMembersMap.Add(int.Parse(pair.Key), ValueObjectSerializer.Deserialize<PartyMember>(pair.Value));
					}
				} else {
					var _partyMembersMapList = partyMembersMap.ListValue;
					for (int i=0; i<_partyMembersMapList.Count; i++) {
						// In list form each member's position becomes its key, so the first member
						// is stored under 0.
						result.partyMembersMap.Add(i, ValueObjectSerializer.Deserialize<PartyMember>(_partyMembersMapList[i]));
					}
				}
			}
		}
	}
}
