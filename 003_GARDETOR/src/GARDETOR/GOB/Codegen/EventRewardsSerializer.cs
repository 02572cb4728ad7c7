/*
 * Fills EventRewards, a placement band (positionFrom, positionTo) with a reward map and texts,
 * from a LuasrvModel or a TreeNode. Deserialize builds the target and Update reuses one, each
 * through the UpdateInternal overload for its input shape. listRewards is an int-to-int Dictionary
 * that is cleared and refilled in place. Its keys come from parsed entry keys or, for a list node,
 * from item positions.
 */
namespace GARDETOR.GOB.Codegen
{
	using System.Collections.Generic;
	using GARDETOR.GOB.JsTree;
	using GARDETOR.ResourceSystem;
    using PrideRen.StreamSerialization.LuasrvModel;
    using PrideRen.StreamSerialization.TreeNodeContainer;

	/// <summary>
	/// Автомаитчиески сгенерированный сериализатор
	/// </summary>
	public sealed class EventRewardsSerializer : ValueObjectSerializer
	{
		public EventRewardsSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new EventRewards();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if obj is not an EventRewards; the existing listRewards
		/// dictionary is kept and refilled.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (EventRewards)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(EventRewards result,LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.positionFrom = ElmenexHelpers.GetContainer(model["positionFrom"]).IntValue;
            result.positionTo = ElmenexHelpers.GetContainer(model["positionTo"]).IntValue;
            // Clearing keeps the same Dictionary instance for existing holders; a new one is made
            // only when the field is null.
            if (result.listRewards != null)
            {
                result.listRewards.Clear();
            }
            else
            {
                result.listRewards = new Dictionary<int, int>();
            }
            // With no listRewards entry, the dictionary stays empty.
            if (model["listRewards"] != null)
            {
                for (ChildNode<TreeNode, int> childModel = model["listRewards"].Childs; childModel != null; childModel = childModel.Next)
                {
                    LuasrvModel<TreeNode, int> subModel = childModel.model;
                    if (subModel != null && !ElmenexHelpers.IsEmptyOrDefault(subModel))
                    {
                        // Each child's Key goes through int.Parse, so "3" becomes key 3, and a
                        // non-numeric key throws FormatException. The indexer lets a later child
                        // with the same parsed key overwrite an earlier one.
                        result.listRewards[int.Parse(subModel.Key)] = subModel.Container.IntValue;
                    }
                }
            }
            result.textPlaces = ElmenexHelpers.GetContainer(model["textPlaces"]).StringValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new EventRewards();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(object obj, TreeNode model)
		{
			var result = (EventRewards)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Missing scalar keys use the 0 or null fallbacks; listRewards accepts either a dictionary
		/// node or a list node.
		/// </summary>
		private void UpdateInternal(EventRewards result,TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
            result.title = model.ExtractString("title",null);
            result.positionFrom = model.ExtractInt("positionFrom", 0);
            result.positionTo = model.ExtractInt("positionTo", 0);
            if (result.listRewards != null)
            {
                result.listRewards.Clear();
            }
            else
            {
                result.listRewards = new Dictionary<int, int>();
            }
            // An absent listRewards node yields the null fallback and leaves the dictionary empty.
            TreeNode listRewardsDictProps = model.ExtractNode("listRewards", null);
            if (listRewardsDictProps != null)
            {
                Dictionary<string, TreeNode> listRewardsDictValue = listRewardsDictProps.DictionaryValue;

                // The dictionary form is tried first here, the reverse of the list-first order
                // EventDecorations uses.
                if (listRewardsDictValue != null)
                {
                    foreach (KeyValuePair<string, TreeNode> entry in listRewardsDictValue)
                    {
                        // Add throws ArgumentException when two string keys parse to the same int;
                        // "1" and "01" both become 1.
                        result.listRewards.Add(int.Parse(entry.Key), entry.Value.IntValue);
                    }
                }
                else
                {
                    // In list form, each item's index becomes its key: [100, 250] gives {0: 100,
                    // 1: 250}.
                    List<TreeNode> listRewardsListValue = listRewardsDictProps.ListValue;
                    for (int i = 0; i < listRewardsListValue.Count; i++)
                    {
                        result.listRewards.Add(i, listRewardsListValue[i].IntValue);
                    }
                }
            }
            result.textPlaces = model.ExtractString("textPlaces",null);
			return;
		}
	}
}
