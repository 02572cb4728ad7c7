/*
 * Maps FightRewardElems records, which hold scalar display fields plus an integer list named
 * stepsForCount, from either a LuasrvModel tree or a TreeNode. Deserialize builds a new instance
 * and Update refills a given one, each through the UpdateInternal overload for the model type.
 * Only the list is handled differently on the two routes. The LuasrvModel route walks a linked
 * chain of child models, while the TreeNode route reads a list or, if there is none, a dictionary.
 */
using PrideRen.StreamSerialization;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.AmfSerialization;
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.LoggingModule.ElmenexLogging;
namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Fight reward elements serializer
	/// </summary>
	public sealed class FightRewardElemsSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FightRewardElemsSerializer()
		{
		}

		/// <summary>
		/// LuasrvModel deserialization
		/// </summary>
        public override System.Object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			FightRewardElems result = new FightRewardElems();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// LuasrvModel model updating
		/// </summary>
        public override void Update(System.Object obj, LuasrvModel<TreeNode, int> model)
		{
			// Throws InvalidCastException when obj is not a FightRewardElems.
			FightRewardElems result = (FightRewardElems)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightRewardElems result, LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.order = ElmenexHelpers.GetContainer(model["order"]).IntValue;
			result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
			result.label = ElmenexHelpers.GetContainer(model["label"]).StringValue;
			result.code = ElmenexHelpers.GetContainer(model["code"]).IntValue;
			result.header = ElmenexHelpers.GetContainer(model["header"]).StringValue;
			result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
			result.showCurrentLeague = ElmenexHelpers.GetContainer(model["showCurrentLeague"]).BoolValue;
			result.achievementStepId = ElmenexHelpers.GetContainer(model["achievementStepId"]).IntValue;
			// An existing list is cleared and reused rather than replaced, so any holder of the
			// list reference sees the new contents.
			if (result.stepsForCount != null)
			{
				result.stepsForCount.Clear();
			}
			else
			{
				result.stepsForCount = new System.Collections.Generic.List<Int32>();
			}
			// With no stepsForCount key the list stays empty after the clear above, and no stale
			// values remain.
			if (model["stepsForCount"] != null)
			{
				// Childs heads a singly linked chain; each step reads it.model and moves on
				// through Next until it reaches null.
				ChildNode<TreeNode, int> it = model["stepsForCount"].Childs;
				while (it != null)
				{
					LuasrvModel<TreeNode, int> elem = it.model;
					// Null and empty or default elements are skipped, so children 4, empty and 9
					// give a list of 4 and 9.
					if (elem != null && !ElmenexHelpers.IsEmptyOrDefault(elem))
					{
						result.stepsForCount.Add(elem.Container.IntValue);
					}
					it = it.Next;
				}
			}
			result.customText = ElmenexHelpers.GetContainer(model["customText"]).StringValue;
		}

		/// <summary>
		/// TreeNode deserialization
		/// </summary>
        public override System.Object Deserialize(TreeNode model)
		{
			FightRewardElems result = new FightRewardElems();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// TreeNode model updating
		/// </summary>
        public override void Update(System.Object obj, TreeNode model)
		{
			FightRewardElems result = (FightRewardElems)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Common model updating
		/// </summary>
        private void UpdateInternal(FightRewardElems result, TreeNode model)
		{
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.order = ElmenexHelpers.ExtractInt(model, "order", 0);
			result.title = ElmenexHelpers.ExtractString(model, "title", null);
			result.label = ElmenexHelpers.ExtractString(model, "label", null);
			result.code = ElmenexHelpers.ExtractInt(model, "code", 0);
			result.header = ElmenexHelpers.ExtractString(model, "header", null);
			result.description = ElmenexHelpers.ExtractString(model, "description", null);
			result.showCurrentLeague = ElmenexHelpers.ExtractBool(model, "showCurrentLeague", false);
			result.achievementStepId = ElmenexHelpers.ExtractInt(model, "achievementStepId", 0);
			// This is the same clear-or-create step as on the other route, so stepsForCount is
			// never null once it has run.
			if (result.stepsForCount != null)
			{
				result.stepsForCount.Clear();
			}
			else
			{
				result.stepsForCount = new System.Collections.Generic.List<Int32>();
			}
			TreeNode stepsForCount = ElmenexHelpers.ExtractNode(model, "stepsForCount", null);
			if (stepsForCount != null)
			{
				// A list-valued node is copied in order, with no element skipped; for example, a
				// list of 3, 5 and 8 gives stepsForCount 3, 5, 8.
				List<TreeNode> __list = stepsForCount.ListValue;
				if (__list != null)
				{
					int __count = __list.Count;
					for (int i_stepsForCount = 0; i_stepsForCount < __count; ++i_stepsForCount)
					{
						result.stepsForCount.Add(__list[i_stepsForCount].IntValue);
					}
				}
				else
				{
					// When ListValue is null the node is read as a dictionary and only its values
					// are added, in the dictionary's enumeration order; the keys are ignored.
					Dictionary<System.String, TreeNode> __dict = stepsForCount.DictionaryValue;
					foreach (var kv in __dict)
					{
						result.stepsForCount.Add(kv.Value.IntValue);
					}
				}
			}
			// A missing customText falls back to null, as every string field on this route does.
			result.customText = ElmenexHelpers.ExtractString(model, "customText", null);
		}
    }
}
