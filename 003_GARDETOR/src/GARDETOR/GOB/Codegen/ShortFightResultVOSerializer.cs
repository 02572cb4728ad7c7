/*
 * Fills a ShortFightResultVO from either a LuasrvModel, read by string key, or a TreeNode, read
 * through ElmenexHelpers with explicit defaults. Deserialize builds a new object and Update
 * refills an existing one. Both go through the UpdateInternal for their input form. Scalar fields
 * are overwritten, and the teams map is emptied and rebuilt, with each team handed to the
 * FightResultTeamVO serializer.
 */
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using GARDETOR.GOB.Codegen;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
	public sealed class ShortFightResultVOSerializer : ValueObjectSerializer
	{
		public ShortFightResultVOSerializer() : base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			ShortFightResultVO result = new ShortFightResultVO();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a ShortFightResultVO.
			ShortFightResultVO result = (ShortFightResultVO)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(ShortFightResultVO result, LuasrvModel<TreeNode, int> model)
		{
			result.id =  ElmenexHelpers.GetContainer(model["id"]).StringValue;
			result.assistKills =  ElmenexHelpers.GetContainer(model["assistKills"]).IntValue;
			result.createTime =  ElmenexHelpers.GetContainer(model["createTime"]).DoubleValue;
			result.deaths =  ElmenexHelpers.GetContainer(model["deaths"]).IntValue;
			result.kills =  ElmenexHelpers.GetContainer(model["kills"]).IntValue;
			result.mapModeId =  ElmenexHelpers.GetContainer(model["mapModeId"]).IntValue;
			result.score =  ElmenexHelpers.GetContainer(model["score"]).IntValue;
			result.teamId =  ElmenexHelpers.GetContainer(model["teamId"]).IntValue;
			// The wire key is "private" while the field is privateFight, so renaming only one side
			// breaks the mapping.
			result.privateFight =  ElmenexHelpers.GetContainer(model["private"]).BoolValue;
			result.fairplay =  ElmenexHelpers.GetContainer(model["fairplay"]).BoolValue;
			// Clearing the existing dictionary instead of replacing it keeps the same instance for
			// anyone already holding it, and drops teams missing from this input.
			if (result.teams != null) result.teams.Clear();
			else result.teams = new Dictionary<int, FightResultTeamVO>();
			// Children are walked as a linked list through Childs and Next. Null child models are
			// skipped, and so are children that ElmenexHelpers.IsEmptyOrDefault reports as empty,
			// so such a team leaves no entry.
			if (model["teams"] != null)
				for (ChildNode<TreeNode, int> child = model["teams"].Childs; child != null; child = child.Next)
				{
					LuasrvModel<TreeNode, int> childModel = child.model;
					if (childModel != null)
					{
						if (!ElmenexHelpers.IsEmptyOrDefault(childModel))
						{
							// The child key must parse as an int or int.Parse throws
							// FormatException; indexer assignment means a repeated key keeps the
							// last team.
							result.teams[int.Parse(childModel.Key)] = ValueObjectSerializer.Deserialize<FightResultTeamVO>(childModel);
						}
					}
				}
			
		}

		public override object Deserialize(TreeNode model)
		{
			ShortFightResultVO result = new ShortFightResultVO();
			UpdateInternal(result, model);
			return result;
		}
		public override void Update(object obj, TreeNode model)
		{
			ShortFightResultVO result = (ShortFightResultVO)obj;
			UpdateInternal(result, model);
		}
		private void UpdateInternal(ShortFightResultVO result, TreeNode model)
		{
			result.id =  ElmenexHelpers.ExtractString(model,"id", default(string));
			result.assistKills =  ElmenexHelpers.ExtractInt(model,"assistKills", 0);
			result.createTime =  ElmenexHelpers.ExtractDouble(model,"createTime", 0);
			result.deaths =  ElmenexHelpers.ExtractInt(model,"deaths", 0);
			result.kills =  ElmenexHelpers.ExtractInt(model,"kills", 0);
			result.mapModeId =  ElmenexHelpers.ExtractInt(model,"mapModeId", 0);
			result.score =  ElmenexHelpers.ExtractInt(model,"score", 0);
			result.teamId =  ElmenexHelpers.ExtractInt(model,"teamId", 0);
			result.privateFight =  ElmenexHelpers.ExtractBool(model,"private", false);
			result.fairplay =  ElmenexHelpers.ExtractBool(model,"fairplay", false);
			if (result.teams != null) result.teams.Clear();
			else result.teams = new Dictionary<int, FightResultTeamVO>();
			TreeNode teams  = ElmenexHelpers.ExtractNode(model,"teams", null);
			if (teams != null)
			{
			// A keyed node such as {"3": {...}, "7": {...}} gives teams 3 and 7. When
			// DictionaryValue is null the node is read as a list, so [a, b] gives teams 0 and 1.
			Dictionary<string, TreeNode> teamsDictionary = teams.DictionaryValue;
				if (teamsDictionary != null)
				{
					foreach (KeyValuePair<string, TreeNode> child in teamsDictionary)
					{
						// This path uses Add, which throws ArgumentException if two keys parse to
						// the same int, such as "1" and "01".
						result.teams.Add(int.Parse(child.Key), ValueObjectSerializer.Deserialize<FightResultTeamVO>(child.Value));
					}
				}
				else 
				{
					List<TreeNode> childsList = teams.ListValue;
					for (int index = 0; index < childsList.Count; index++)
					{
						result.teams.Add(index, ValueObjectSerializer.Deserialize<FightResultTeamVO>(childsList[index]));
					}
				}
			}
		}
	}
}
