/*
 * Fills ClanSettings, the clan limits and chat settings, from either input format. The createCost
 * map is emptied or created first and then refilled from the createCost node, so a reused object
 * ends up with only the newly read costs. The TreeNode path also parses createCondition and
 * joinCondition through the GoBJsTree singleton's ParseAsBlindTree and passes aboutClanBanner to
 * PublishAssetName. The LuasrvModel path does neither and leaves those two conditions as they
 * were. Deserialize and Update differ only in whether the target object is new or existing.
 */
using System;
using System.Collections.Generic;
using PrideRen.StreamSerialization.TreeNodeContainer;
using PrideRen.StreamSerialization.LuasrvModel;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	///   Class for serialize and deserialize <see cref="ClanSettings" />
	/// </summary>
	public sealed class ClanSettingsSerializer : ValueObjectSerializer
	{
		#region Constructors

		/// <summary>
		///   Class constructor
		/// </summary>
		public ClanSettingsSerializer() : base()
		{
		}

		#endregion

		#region Lifecycle Methods: AMF

		public override Object Deserialize(LuasrvModel<TreeNode, Int32> model)
		{
			ClanSettings result = new ClanSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, LuasrvModel<TreeNode, Int32> model)
		{
			ClanSettings result = (ClanSettings)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanSettings result, LuasrvModel<TreeNode, Int32> model)
		{
			// Clearing keeps the same dictionary instance for any holder of a reference while
			// dropping entries from the previous update; a new dictionary is made only when none
			// exists.
			if (result.createCost != default(Dictionary<Int32, Int32>))
			{
				result.createCost.Clear();
			}
			else
			{
				result.createCost = new Dictionary<Int32, Int32>();
			}

			if (model["createCost"] != default(LuasrvModel<TreeNode, Int32>))
			{
				// Walks the child nodes as a linked list, starting at Childs and following Next
				// until default is reached.
				for (ChildNode<TreeNode, Int32> child = model["createCost"].Childs; child != default(ChildNode<TreeNode, Int32>); child = child.Next)
				{
					LuasrvModel<TreeNode, Int32> valueModel = child.model;
					// Children that are default or empty are skipped and add no entry.
					if (valueModel != default(LuasrvModel<TreeNode, Int32>) && !ElmenexHelpers.IsEmptyOrDefault(valueModel))
					{
						// Each child key is parsed as an integer, so a key "3" with value 150
						// gives createCost[3] = 150. A non-numeric key makes Int32.Parse throw
						// FormatException. The indexer overwrites, so a repeated key keeps the
						// last value.
						result.createCost[Int32.Parse(valueModel.Key)] = valueModel.Container.IntValue;
					}
				}
			}

			// The scalar limits follow the cost map; their order among themselves does not matter
			// because each reads its own key.
			result.maxMembers = ElmenexHelpers.GetContainer(model["maxMembers"]).IntValue;
			result.invitesLimit = ElmenexHelpers.GetContainer(model["invitesLimit"]).IntValue;
			result.requestsLimit = ElmenexHelpers.GetContainer(model["requestsLimit"]).IntValue;
			result.requestValidity = ElmenexHelpers.GetContainer(model["requestValidity"]).IntValue;
			result.validateTitleRe = ElmenexHelpers.GetContainer(model["validateTitleRe"]).StringValue;
			result.minTitleLength = ElmenexHelpers.GetContainer(model["minTitleLength"]).IntValue;
			result.maxTitleLength = ElmenexHelpers.GetContainer(model["maxTitleLength"]).IntValue;
			result.tagLength = ElmenexHelpers.GetContainer(model["tagLength"]).IntValue;
			result.joinLevelPickerStep = ElmenexHelpers.GetContainer(model["joinLevelPickerStep"]).IntValue;
			result.validateTagRe = ElmenexHelpers.GetContainer(model["validateTagRe"]).StringValue;
			result.timeBetweenMsg = ElmenexHelpers.GetContainer(model["timeBetweenMsg"]).DoubleValue;
			result.clanChatMsgCount = ElmenexHelpers.GetContainer(model["clanChatMsgCount"]).IntValue;
			result.lengthChatMsg = ElmenexHelpers.GetContainer(model["lengthChatMsg"]).IntValue;
			result.defaultClanAvatar = ElmenexHelpers.GetContainer(model["defaultClanAvatar"]).IntValue;
			result.previewChatMessageMaxLength = ElmenexHelpers.GetContainer(model["previewChatMessageMaxLength"]).IntValue;
			result.previewChatMessageShowTime = ElmenexHelpers.GetContainer(model["previewChatMessageShowTime"]).DoubleValue;
			result.previewChatMessageHideTime = ElmenexHelpers.GetContainer(model["previewChatMessageHideTime"]).DoubleValue;
			result.aboutClanBanner = ElmenexHelpers.GetContainer(model["aboutClanBanner"]).StringValue;
		}

		#endregion

		#region Lifecycle Methods: New JS Tree

		public override Object Deserialize(TreeNode model)
		{
			ClanSettings result = new ClanSettings();
			UpdateInternal(result, model);
			return result;
		}

		public override void Update(Object obj, TreeNode model)
		{
			ClanSettings result = (ClanSettings)obj;
			UpdateInternal(result, model);
		}

		private void UpdateInternal(ClanSettings result, TreeNode model)
		{
			// These two conditions are set only in this path. Each node is passed, as ExtractNode
			// returns it, to the parser obtained from GoBJsTree.Get().
			result.createCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "createCondition"));
			result.joinCondition = GARDETOR.GOB.JsTree.GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model, "joinCondition"));

			if (result.createCost != default(Dictionary<Int32, Int32>))
			{
				result.createCost.Clear();
			}
			else
			{
				result.createCost = new Dictionary<Int32, Int32>();
			}

			TreeNode createCostModel = ElmenexHelpers.ExtractNode(model, "createCost");
			if (createCostModel != default(TreeNode))
			{
				// A dictionary-shaped createCost is preferred; only when DictionaryValue is null
				// is the node read as a list.
				Dictionary<String, TreeNode> dictionary = createCostModel.DictionaryValue;
				if (dictionary != null)
				{
					foreach (KeyValuePair<String, TreeNode> pair in dictionary)
					{
						// Add throws ArgumentException on a duplicate key, unlike the indexer used
						// in the LuasrvModel path; for example, keys "1" and "01" both parse to 1.
						result.createCost.Add(Int32.Parse(pair.Key), pair.Value.IntValue);
					}
				}
				else
				{
					List<TreeNode> list = createCostModel.ListValue;
					for (Int32 i = 0; i < list.Count; ++i)
					{
						// List positions become keys: a list [100, 250] yields {0: 100, 1: 250}.
						result.createCost.Add(i, list[i].IntValue);
					}
				}
			}

			result.maxMembers = ElmenexHelpers.ExtractInt(model, "maxMembers", default(Int32));
			result.invitesLimit = ElmenexHelpers.ExtractInt(model, "invitesLimit", default(Int32));
			result.requestsLimit = ElmenexHelpers.ExtractInt(model, "requestsLimit", default(Int32));
			result.requestValidity = ElmenexHelpers.ExtractInt(model, "requestValidity", default(Int32));
			result.validateTitleRe = ElmenexHelpers.ExtractString(model, "validateTitleRe", default(String));
			result.minTitleLength = ElmenexHelpers.ExtractInt(model, "minTitleLength", default(Int32));
			result.maxTitleLength = ElmenexHelpers.ExtractInt(model, "maxTitleLength", default(Int32));
			result.tagLength = ElmenexHelpers.ExtractInt(model, "tagLength", default(Int32));
			result.joinLevelPickerStep = ElmenexHelpers.ExtractInt(model, "joinLevelPickerStep", default(Int32));
			result.validateTagRe = ElmenexHelpers.ExtractString(model, "validateTagRe", default(String));
			result.timeBetweenMsg = ElmenexHelpers.ExtractDouble(model, "timeBetweenMsg", default(Double));
			result.clanChatMsgCount = ElmenexHelpers.ExtractInt(model, "clanChatMsgCount", default(Int32));
			result.lengthChatMsg = ElmenexHelpers.ExtractInt(model, "lengthChatMsg", default(Int32));
			result.defaultClanAvatar = ElmenexHelpers.ExtractInt(model, "defaultClanAvatar", default(Int32));
			result.previewChatMessageMaxLength = ElmenexHelpers.ExtractInt(model, "previewChatMessageMaxLength", default(Int32));
			result.previewChatMessageShowTime = ElmenexHelpers.ExtractDouble(model, "previewChatMessageShowTime", default(Double));
			result.previewChatMessageHideTime = ElmenexHelpers.ExtractDouble(model, "previewChatMessageHideTime", default(Double));
			result.aboutClanBanner = ElmenexHelpers.ExtractString(model, "aboutClanBanner", default(String));

			// Publishing happens after aboutClanBanner is assigned, so the banner name just read
			// is the one passed.
			ValueObjectSerializer.PublishAssetName(result.aboutClanBanner);
		}

		#endregion
	}
}
