/*
 * Builds or refills a FullFightResultVO from a LuasrvModel<TreeNode, int> or a TreeNode. Top-level
 * scalars are read directly, while mapModeId, started and finished come from a nested fightData
 * node. The teams dictionary and the members list are cleared and rebuilt. Each element is handed
 * to the generic Deserialize<T> for FightResultTeamVO or FightResultMemberVO, so the element
 * layout is decided wherever those types are handled.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

#pragma warning disable 108, 114, 618, 0414

namespace GARDETOR.GOB.Codegen
{
    #region Serializers

    public sealed class FullFightResultVOSerializer : ValueObjectSerializer
    {
        public FullFightResultVOSerializer()
        {
        }


        /// <summary>
        /// Returns a new FullFightResultVO filled by UpdateInternal.
        /// </summary>
        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            FullFightResultVO o = new FullFightResultVO();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException for another type. A valid instance is refilled in
        /// place, collections included.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (FullFightResultVO)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(FullFightResultVO result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).StringValue;
            // These three fields sit one level down under fightData and are reached by chaining
            // the indexer.
            result.mapModeId = ElmenexHelpers.GetContainer(model["fightData"]["mapModeId"]).IntValue;
            result.started = ElmenexHelpers.GetContainer(model["fightData"]["started"]).DoubleValue;
            result.finished = ElmenexHelpers.GetContainer(model["fightData"]["finished"]).DoubleValue;
            // teams is emptied in place when it exists, so references to it stay valid across
            // Update.
            if (result.teams != null)
                result.teams.Clear();
            else
                result.teams = new System.Collections.Generic.Dictionary<int, FightResultTeamVO>();

            if (model["teams"] != null)
            {
                for (ChildNode<TreeNode, int> teamsChild = model["teams"].Childs; teamsChild != null; teamsChild = teamsChild.Next)
                {
                    LuasrvModel<TreeNode, int> teamsItem = teamsChild.model;
                    // Empty or default children are skipped. Each kept child's string Key becomes
                    // the int team key, a repeated key overwrites the earlier team, and a
                    // non-numeric key makes int.Parse throw.
                    if (teamsItem != null && !ElmenexHelpers.IsEmptyOrDefault(teamsItem))
                        result.teams[int.Parse(teamsItem.Key)] = Deserialize<FightResultTeamVO>(teamsItem);
                }
            }
            if (result.members != null)
                result.members.Clear();
            else
                result.members = new System.Collections.Generic.List<FightResultMemberVO>();

            if (model["members"] != null)
            {
                for (ChildNode<TreeNode, int> membersChild = model["members"].Childs; membersChild != null; membersChild = membersChild.Next)
                {
                    LuasrvModel<TreeNode, int> membersItem = membersChild.model;
                    // Members are appended in child-list order, and the child keys are not read.
                    if (membersItem != null && !ElmenexHelpers.IsEmptyOrDefault(membersItem))
                        result.members.Add(Deserialize<FightResultMemberVO>(membersItem));
                }
            }
            // The key "private" is stored in privateFight.
            result.privateFight = ElmenexHelpers.GetContainer(model["private"]).BoolValue;
            result.fairplay = ElmenexHelpers.GetContainer(model["fairplay"]).BoolValue;

        }


        public override object Deserialize(TreeNode model)
        {
            FullFightResultVO o = new FullFightResultVO();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (FullFightResultVO)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(FullFightResultVO result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractString(model, "id", null);
            // ExtractNodeSafe is called once per nested field rather than once overall, so
            // fightData is looked up three times.
            result.mapModeId = ElmenexHelpers.ExtractInt(ElmenexHelpers.ExtractNodeSafe(model, "fightData"), "mapModeId", 0);
            result.started = ElmenexHelpers.ExtractDouble(ElmenexHelpers.ExtractNodeSafe(model, "fightData"), "started", 0);
            result.finished = ElmenexHelpers.ExtractDouble(ElmenexHelpers.ExtractNodeSafe(model, "fightData"), "finished", 0);
            if (result.teams != null)
                result.teams.Clear();
            else
                result.teams = new System.Collections.Generic.Dictionary<int, FightResultTeamVO>();

            // teams tries the dictionary form first, then the list. In a list, entries are keyed
            // by position, so two teams become keys 0 and 1.
            var teams = ElmenexHelpers.ExtractNode(model, "teams", null);
            if (teams != null)
            {
                var asDict = teams.DictionaryValue;
                if (asDict != null)
                {
                    foreach (var field in asDict)
                    {
                        // Add throws ArgumentException if two keys parse to the same int.
                        result.teams.Add(int.Parse(field.Key), Deserialize<FightResultTeamVO>(field.Value));
                    }
                }
                else
                {
                    var asList = teams.ListValue;
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.teams.Add(i, Deserialize<FightResultTeamVO>(asList[i]));
                    }
                }
            }
            if (result.members != null)
                result.members.Clear();
            else
                result.members = new System.Collections.Generic.List<FightResultMemberVO>();

            var members = ElmenexHelpers.ExtractNode(model, "members", null);
            if (members != null)
            {
                // members checks in the opposite order from teams: list first, then dictionary. In
                // the dictionary case the keys are dropped and only the values are appended, in
                // the order asDict enumerates them.
                var asList = members.ListValue;
                if (asList != null)
                {
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.members.Add(Deserialize<FightResultMemberVO>(asList[i]));
                    }
                }
                else
                {
                    var asDict = members.DictionaryValue;
                    foreach (var field in asDict)
                    {
                        result.members.Add(Deserialize<FightResultMemberVO>(field.Value));
                    }
                }
            }
            result.privateFight = ElmenexHelpers.ExtractBool(model, "private", false);
            result.fairplay = ElmenexHelpers.ExtractBool(model, "fairplay", false);

        }
    }

    #endregion
}
