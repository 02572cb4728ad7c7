/*
 * Holds two independent serializers, one for GenericTaskGoals and one for GenericTasks, built to
 * the same pattern. In each, Deserialize makes a new object and Update casts and refills a given
 * one, and both route to an UpdateInternal overload for LuasrvModel<TreeNode, int> or TreeNode
 * input. Scalars are copied key by key. Each class also rebuilds one collection, clearing it in
 * place when it already exists: the int-to-int cost dictionary for goals and the int list groups
 * for tasks. Neither class calls the other.
 */
using System.Collections.Generic;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;

#pragma warning disable 108, 114, 618, 0414

namespace GARDETOR.GOB.Codegen
{
    #region Serializers

    /// <summary>
    /// Fills GenericTaskGoals with id, title, order, text fields, the optional flag and a cost
    /// table.
    /// </summary>
    public sealed class GenericTaskGoalsSerializer : ValueObjectSerializer
    {
        public GenericTaskGoalsSerializer()
        {
        }


        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            GenericTaskGoals o = new GenericTaskGoals();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException for another type. A valid object is refilled in
        /// place.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (GenericTaskGoals)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(GenericTaskGoals result, LuasrvModel<TreeNode, int> model)
        {
            result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
            result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
            result.optional = ElmenexHelpers.GetContainer(model["optional"]).BoolValue;
            result.hintLabel = ElmenexHelpers.GetContainer(model["hintLabel"]).StringValue;
            result.hintCounter = ElmenexHelpers.GetContainer(model["hintCounter"]).IntValue;
            result.clientData = ElmenexHelpers.GetContainer(model["clientData"]).StringValue;
            // Clearing rather than replacing keeps the same cost dictionary on the goal across
            // repeated Update calls.
            if (result.cost != null)
                result.cost.Clear();
            else
                result.cost = new System.Collections.Generic.Dictionary<int, int>();

            if (model["cost"] != null)
            {
                // Walks the linked children of the cost node until Next is null.
                for (ChildNode<TreeNode, int> costChild = model["cost"].Childs; costChild != null; costChild = costChild.Next)
                {
                    LuasrvModel<TreeNode, int> costItem = costChild.model;
                    // Null or empty/default children are skipped, and keys go through int.Parse. A
                    // repeated key overwrites the earlier one, so children "2":10 then "2":15
                    // leave {2: 15}.
                    if (costItem != null && !ElmenexHelpers.IsEmptyOrDefault(costItem))
                        result.cost[int.Parse(costItem.Key)] = costItem.Container.IntValue;
                }
            }

        }


        public override object Deserialize(TreeNode model)
        {
            GenericTaskGoals o = new GenericTaskGoals();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (GenericTaskGoals)obj;

            UpdateInternal(o, model);
        }


        /// <summary>
        /// String fields fall back to null, ints to 0 and optional to false, per the third argument
        /// of each Extract call.
        /// </summary>
        void UpdateInternal(GenericTaskGoals result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
            result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
            result.description = ElmenexHelpers.ExtractString(model, "description", null);
            result.optional = ElmenexHelpers.ExtractBool(model, "optional", false);
            result.hintLabel = ElmenexHelpers.ExtractString(model, "hintLabel", null);
            result.hintCounter = ElmenexHelpers.ExtractInt(model, "hintCounter", 0);
            result.clientData = ElmenexHelpers.ExtractString(model, "clientData", null);
            if (result.cost != null)
                result.cost.Clear();
            else
                result.cost = new System.Collections.Generic.Dictionary<int, int>();

            var cost = ElmenexHelpers.ExtractNode(model, "cost", null);
            if (cost != null)
            {
                // The dictionary form is read first, so {"7": 3} gives {7: 3}.
                var asDict = cost.DictionaryValue;
                if (asDict != null)
                {
                    foreach (var field in asDict)
                    {
                        // Add throws ArgumentException on duplicate parsed keys, and nothing is
                        // skipped as empty, unlike the LuasrvModel overload.
                        result.cost.Add(int.Parse(field.Key), field.Value.IntValue);
                    }
                }
                else
                {
                    // For list input the index becomes the key, so [5, 8] gives {0: 5, 1: 8}.
                    var asList = cost.ListValue;
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.cost.Add(i, asList[i].IntValue);
                    }
                }
            }

        }
    }


    /// <summary>
    /// Fills GenericTasks with its scalar fields and the groups list of ints.
    /// </summary>
    public sealed class GenericTasksSerializer : ValueObjectSerializer
    {
        public GenericTasksSerializer()
        {
        }


        public override object Deserialize(LuasrvModel<TreeNode, int> model)
        {
            GenericTasks o = new GenericTasks();
            UpdateInternal(o, model);
            return o;
        }


        /// <summary>
        /// The cast throws InvalidCastException for another type. Otherwise groups and every scalar
        /// are overwritten on the given object.
        /// </summary>
        public override void Update(object obj, LuasrvModel<TreeNode, int> model)
        {
            var o = (GenericTasks)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(GenericTasks result, LuasrvModel<TreeNode, int> model)
        {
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
            // groups is cleared in place, so an existing list reference stays valid.
            if (result.groups != null)
                result.groups.Clear();
            else
                result.groups = new System.Collections.Generic.List<int>();

            if (model["groups"] != null)
            {
                for (ChildNode<TreeNode, int> groupsChild = model["groups"].Childs; groupsChild != null; groupsChild = groupsChild.Next)
                {
                    LuasrvModel<TreeNode, int> groupsItem = groupsChild.model;
                    // Non-empty values are appended in child-list order, and child keys are not
                    // read, so repeated values stay as separate entries.
                    if (groupsItem != null && !ElmenexHelpers.IsEmptyOrDefault(groupsItem))
                        result.groups.Add(groupsItem.Container.IntValue);
                }
            }
        }


        public override object Deserialize(TreeNode model)
        {
            GenericTasks o = new GenericTasks();
            UpdateInternal(o, model);
            return o;
        }


        public override void Update(object obj, TreeNode model)
        {
            var o = (GenericTasks)obj;

            UpdateInternal(o, model);
        }


        void UpdateInternal(GenericTasks result, TreeNode model)
        {
            result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
            result.title = ElmenexHelpers.ExtractString(model, "title", null);
            // typeId, validity, reachValidity and localNotificationId all fall back to 0.
            result.typeId = ElmenexHelpers.ExtractInt(model, "typeId", 0);
            result.validity = ElmenexHelpers.ExtractInt(model, "validity", 0);
            result.reachValidity = ElmenexHelpers.ExtractInt(model, "reachValidity", 0);
            result.cancelable = ElmenexHelpers.ExtractBool(model, "cancelable", false);
            result.assignedText = ElmenexHelpers.ExtractString(model, "assignedText", null);
            result.reachedText = ElmenexHelpers.ExtractString(model, "reachedText", null);
            result.impactDescription = ElmenexHelpers.ExtractString(model, "impactDescription", null);
            result.localNotificationId = ElmenexHelpers.ExtractInt(model, "localNotificationId", 0);
            if (result.groups != null)
                result.groups.Clear();
            else
                result.groups = new System.Collections.Generic.List<int>();

            var groups = ElmenexHelpers.ExtractNode(model, "groups", null);
            if (groups != null)
            {
                // groups tries the list form first and the dictionary second, the reverse of cost.
                var asList = groups.ListValue;
                if (asList != null)
                {
                    for (var i = 0; i < asList.Count; i++)
                    {
                        result.groups.Add(asList[i].IntValue);
                    }
                }
                else
                {
                    // In the dictionary case only the values are appended, in the order asDict
                    // enumerates them, and the keys are dropped.
                    var asDict = groups.DictionaryValue;
                    foreach (var field in asDict)
                    {
                        result.groups.Add(field.Value.IntValue);
                    }
                }
            }

        }
    }

    #endregion
}
