/*
 * Fills EventDecorations, a wide record of event texts, colours, asset names, integer settings and
 * three integer lists, from a LuasrvModel or a TreeNode. Deserialize creates the object and Update
 * refills an existing one, each through the UpdateInternal overload for its input shape. The three
 * lists are emptied and refilled rather than replaced, so a list reference taken from the object
 * stays the same after an Update. Only the TreeNode overload publishes asset names. The two
 * overloads also read lists differently: the LuasrvModel one walks linked children, and the
 * TreeNode one accepts either a list or a dictionary node.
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
	public sealed class EventDecorationsSerializer : ValueObjectSerializer
	{
		public EventDecorationsSerializer()
			: base()
		{
		}

		public override object Deserialize(LuasrvModel<TreeNode, int> model)
		{
			var result = new EventDecorations();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if obj is not an EventDecorations; its existing lists are
		/// cleared and refilled in place.
		/// </summary>
		public override void Update(object obj, LuasrvModel<TreeNode, int> model)
		{
			var result = (EventDecorations)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Reads every field in a fixed sequence from the indexed model; nothing is passed to
		/// PublishAssetName on this path.
		/// </summary>
		private void UpdateInternal(EventDecorations result,LuasrvModel<TreeNode, int> model)
		{
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
            result.title = ElmenexHelpers.GetContainer(model["title"]).StringValue;
            result.description = ElmenexHelpers.GetContainer(model["description"]).StringValue;
            result.eventDailyQuests = ElmenexHelpers.GetContainer(model["eventDailyQuests"]).IntValue;
            result.eventMainQuests = ElmenexHelpers.GetContainer(model["eventMainQuests"]).IntValue;
            result.eventFreeChest = ElmenexHelpers.GetContainer(model["eventFreeChest"]).IntValue;
            result.eventBigReward = ElmenexHelpers.GetContainer(model["eventBigReward"]).IntValue;
            result.eventMoney = ElmenexHelpers.GetContainer(model["eventMoney"]).IntValue;
            result.background = ElmenexHelpers.GetContainer(model["background"]).StringValue;
            result.eventBucketType = ElmenexHelpers.GetContainer(model["eventBucketType"]).IntValue;
            result.pictureAssetName = ElmenexHelpers.GetContainer(model["pictureAssetName"]).StringValue;
            result.eventBattleIcon = ElmenexHelpers.GetContainer(model["eventBattleIcon"]).StringValue;
            result.mainColor = ElmenexHelpers.GetContainer(model["mainColor"]).StringValue;
            result.questsBuff = ElmenexHelpers.GetContainer(model["questsBuff"]).IntValue;
            result.skipCooldownQuests = ElmenexHelpers.GetContainer(model["skipCooldownQuests"]).IntValue;
            result.rerollQuests = ElmenexHelpers.GetContainer(model["rerollQuests"]).IntValue;
            result.buyKeys = ElmenexHelpers.GetContainer(model["buyKeys"]).IntValue;
            // Clearing instead of allocating keeps the same List instance for callers already
            // holding it; a new list is made only when the field is null, so eventChests is never
            // null afterwards.
            if (result.eventChests != null)
            {
                result.eventChests.Clear();
            }
            else
            {
                result.eventChests = new List<int>();
            }
            // When the model has no eventChests entry, the list stays empty.
            if (model["eventChests"] != null)
            {
                // Children are walked through the Childs/Next links, so items are added in child
                // order.
                for (ChildNode<TreeNode, int> childModel = model["eventChests"].Childs; childModel != null; childModel = childModel.Next)
                {
                    LuasrvModel<TreeNode, int> subModel = childModel.model;
                    // Null children and ones IsEmptyOrDefault reports are skipped; children
                    // holding 5, a flagged entry and 7 give [5, 7].
                    if (subModel != null && !ElmenexHelpers.IsEmptyOrDefault(subModel))
                    {
                        // The integer is taken from the child's Container directly, not through
                        // ElmenexHelpers.GetContainer as the scalar fields are.
                        result.eventChests.Add(subModel.Container.IntValue);
                    }
                }
            }
            result.eventWelcomeBg = ElmenexHelpers.GetContainer(model["eventWelcomeBg"]).StringValue;
            result.rewardVideoChest = ElmenexHelpers.GetContainer(model["rewardVideoChest"]).StringValue;
            result.eventMoneyIcon = ElmenexHelpers.GetContainer(model["eventMoneyIcon"]).StringValue;
            result.eventFreeChestNotif = ElmenexHelpers.GetContainer(model["eventFreeChestNotif"]).IntValue;
            result.eventQuestsBuff = ElmenexHelpers.GetContainer(model["eventQuestsBuff"]).IntValue;
            result.eventNewQuestNotif = ElmenexHelpers.GetContainer(model["eventNewQuestNotif"]).IntValue;
            result.startEventTitle = ElmenexHelpers.GetContainer(model["startEventTitle"]).StringValue;
            result.startEventDescription = ElmenexHelpers.GetContainer(model["startEventDescription"]).StringValue;
            result.finishEventTitle = ElmenexHelpers.GetContainer(model["finishEventTitle"]).StringValue;
            result.finishEventDescription = ElmenexHelpers.GetContainer(model["finishEventDescription"]).StringValue;
            result.shortTitle = ElmenexHelpers.GetContainer(model["shortTitle"]).StringValue;
            result.color1 = ElmenexHelpers.GetContainer(model["color1"]).StringValue;
            result.color2 = ElmenexHelpers.GetContainer(model["color2"]).StringValue;
            result.color3 = ElmenexHelpers.GetContainer(model["color3"]).StringValue;
            result.color4 = ElmenexHelpers.GetContainer(model["color4"]).StringValue;
            result.color5 = ElmenexHelpers.GetContainer(model["color5"]).StringValue;
            result.color6 = ElmenexHelpers.GetContainer(model["color6"]).StringValue;
            result.skipCooldownQuestsOfferReward = ElmenexHelpers.GetContainer(model["skipCooldownQuestsOfferReward"]).StringValue;
            // eventWindowTabs follows the same clear-or-create, walk and skip steps as
            // eventChests.
            if (result.eventWindowTabs != null)
            {
                result.eventWindowTabs.Clear();
            }
            else
            {
                result.eventWindowTabs = new List<int>();
            }
            if (model["eventWindowTabs"] != null)
            {
                for (ChildNode<TreeNode, int> childModel = model["eventWindowTabs"].Childs; childModel != null; childModel = childModel.Next)
                {
                    LuasrvModel<TreeNode, int> subModel = childModel.model;
                    if (subModel != null && !ElmenexHelpers.IsEmptyOrDefault(subModel))
                    {
                        result.eventWindowTabs.Add(subModel.Container.IntValue);
                    }
                }
            }
            result.challengeUserTask = ElmenexHelpers.GetContainer(model["challengeUserTask"]).IntValue;
            result.challengeTaskGroup = ElmenexHelpers.GetContainer(model["challengeTaskGroup"]).IntValue;
            // eventShopChests follows the same pattern; the three lists are filled independently,
            // and one being absent does not affect the others.
            if (result.eventShopChests != null)
            {
                result.eventShopChests.Clear();
            }
            else
            {
                result.eventShopChests = new List<int>();
            }
            if (model["eventShopChests"] != null)
            {
                for (ChildNode<TreeNode, int> childModel = model["eventShopChests"].Childs; childModel != null; childModel = childModel.Next)
                {
                    LuasrvModel<TreeNode, int> subModel = childModel.model;
                    if (subModel != null && !ElmenexHelpers.IsEmptyOrDefault(subModel))
                    {
                        result.eventShopChests.Add(subModel.Container.IntValue);
                    }
                }
            }
            // The remaining scalar fields are copied directly, with no checks between them.
            result.overallRating = ElmenexHelpers.GetContainer(model["overallRating"]).IntValue;
            result.dailyRating = ElmenexHelpers.GetContainer(model["dailyRating"]).IntValue;
            result.eventMoneyStoreGroup = ElmenexHelpers.GetContainer(model["eventMoneyStoreGroup"]).IntValue;
            result.fairCarouselPictureAssetName = ElmenexHelpers.GetContainer(model["fairCarouselPictureAssetName"]).StringValue;
            result.battleBonusEvent = ElmenexHelpers.GetContainer(model["battleBonusEvent"]).IntValue;
            result.battleBonusAttr = ElmenexHelpers.GetContainer(model["battleBonusAttr"]).StringValue;
            result.battleBonusPictureAssetName = ElmenexHelpers.GetContainer(model["battleBonusPictureAssetName"]).StringValue;
            result.windowFrontPictureAssetName = ElmenexHelpers.GetContainer(model["windowFrontPictureAssetName"]).StringValue;
            result.windowBackPictureAssetName = ElmenexHelpers.GetContainer(model["windowBackPictureAssetName"]).StringValue;
			return;
		}

		public override object Deserialize(TreeNode model)
		{
			var result = new EventDecorations();
			UpdateInternal(result, model);
			return result;
		}

		/// <summary>
		/// Throws InvalidCastException if obj is not an EventDecorations; lists are reused as in
		/// the other overload.
		/// </summary>
		public override void Update(object obj, TreeNode model)
		{
			var result = (EventDecorations)obj;
			UpdateInternal(result, model);
		}

		/// <summary>
		/// Missing scalar keys take the 0 or null fallback given to each Extract call. Nine
		/// asset-name fields are passed to PublishAssetName right after they are read.
		/// </summary>
		private void UpdateInternal(EventDecorations result,TreeNode model)
		{
			result.id = model.ExtractInt("id", 0);
            result.title = model.ExtractString("title",null);
            result.description = model.ExtractString("description",null);
            result.eventDailyQuests = model.ExtractInt("eventDailyQuests", 0);
            result.eventMainQuests = model.ExtractInt("eventMainQuests", 0);
            result.eventFreeChest = model.ExtractInt("eventFreeChest", 0);
            result.eventBigReward = model.ExtractInt("eventBigReward", 0);
            result.eventMoney = model.ExtractInt("eventMoney", 0);
            result.background = model.ExtractString("background",null);
			// background is published as an asset name immediately after assignment, whatever
			// ExtractString returned.
			ValueObjectSerializer.PublishAssetName(result.background);
            result.eventBucketType = model.ExtractInt("eventBucketType", 0);
            result.pictureAssetName = model.ExtractString("pictureAssetName",null);
			ValueObjectSerializer.PublishAssetName(result.pictureAssetName);
            result.eventBattleIcon = model.ExtractString("eventBattleIcon",null);
			ValueObjectSerializer.PublishAssetName(result.eventBattleIcon);
            // mainColor, like color1 to color6 further down, is kept as a plain string and is not
            // published.
            result.mainColor = model.ExtractString("mainColor",null);
            result.questsBuff = model.ExtractInt("questsBuff", 0);
            result.skipCooldownQuests = model.ExtractInt("skipCooldownQuests", 0);
            result.rerollQuests = model.ExtractInt("rerollQuests", 0);
            result.buyKeys = model.ExtractInt("buyKeys", 0);
            // The same clear-or-create rule as the LuasrvModel overload, so eventChests is
            // non-null on return.
            if (result.eventChests != null)
            {
                result.eventChests.Clear();
            }
            else
            {
                result.eventChests = new List<int>();
            }
            // An absent eventChests node yields the null fallback and leaves the list empty.
            TreeNode eventChestsListItemProps = model.ExtractNode("eventChests", null);
            if (eventChestsListItemProps != null)
            {
                // The list form is tried first; if ListValue is null, the node's entries are read
                // as a dictionary instead.
                List<TreeNode> eventChestsListItemPropsValue = eventChestsListItemProps.ListValue;
                if (eventChestsListItemPropsValue != null)
                {
                    // List form keeps source order: a node [5, 7] gives eventChests [5, 7].
                    for (int i = 0; i < eventChestsListItemPropsValue.Count; i++)
                    {
                        result.eventChests.Add(eventChestsListItemPropsValue[i].IntValue);
                    }
                }
                else
                {
                    // Dictionary form discards the keys and adds only the values; {"a": 5, "b": 7}
                    // yields 5 and 7 in Dictionary enumeration order, which .NET does not define.
                    Dictionary<string, TreeNode> eventChestsListItemPropsValueAsDict = eventChestsListItemProps.DictionaryValue;
                    foreach (KeyValuePair<string, TreeNode> entry in eventChestsListItemPropsValueAsDict)
                    {
                        result.eventChests.Add(entry.Value.IntValue);
                    }
                }
            }
            result.eventWelcomeBg = model.ExtractString("eventWelcomeBg",null);
			ValueObjectSerializer.PublishAssetName(result.eventWelcomeBg);
            // rewardVideoChest is stored as a plain string and is not passed to PublishAssetName,
            // unlike the fields around it.
            result.rewardVideoChest = model.ExtractString("rewardVideoChest",null);
            result.eventMoneyIcon = model.ExtractString("eventMoneyIcon",null);
			ValueObjectSerializer.PublishAssetName(result.eventMoneyIcon);
            result.eventFreeChestNotif = model.ExtractInt("eventFreeChestNotif", 0);
            result.eventQuestsBuff = model.ExtractInt("eventQuestsBuff", 0);
            result.eventNewQuestNotif = model.ExtractInt("eventNewQuestNotif", 0);
            result.startEventTitle = model.ExtractString("startEventTitle",null);
            result.startEventDescription = model.ExtractString("startEventDescription",null);
            result.finishEventTitle = model.ExtractString("finishEventTitle",null);
            result.finishEventDescription = model.ExtractString("finishEventDescription",null);
            result.shortTitle = model.ExtractString("shortTitle",null);
            result.color1 = model.ExtractString("color1",null);
            result.color2 = model.ExtractString("color2",null);
            result.color3 = model.ExtractString("color3",null);
            result.color4 = model.ExtractString("color4",null);
            result.color5 = model.ExtractString("color5",null);
            result.color6 = model.ExtractString("color6",null);
            result.skipCooldownQuestsOfferReward = model.ExtractString("skipCooldownQuestsOfferReward",null);
            // eventWindowTabs uses the same reset and list-or-dictionary reading as eventChests.
            if (result.eventWindowTabs != null)
            {
                result.eventWindowTabs.Clear();
            }
            else
            {
                result.eventWindowTabs = new List<int>();
            }
            // An absent eventWindowTabs node leaves the cleared list empty.
            TreeNode eventWindowTabsListItemProps = model.ExtractNode("eventWindowTabs", null);
            if (eventWindowTabsListItemProps != null)
            {
                List<TreeNode> eventWindowTabsListItemPropsValue = eventWindowTabsListItemProps.ListValue;
                if (eventWindowTabsListItemPropsValue != null)
                {
                    for (int i = 0; i < eventWindowTabsListItemPropsValue.Count; i++)
                    {
                        result.eventWindowTabs.Add(eventWindowTabsListItemPropsValue[i].IntValue);
                    }
                }
                else
                {
                    Dictionary<string, TreeNode> eventWindowTabsListItemPropsValueAsDict = eventWindowTabsListItemProps.DictionaryValue;
                    foreach (KeyValuePair<string, TreeNode> entry in eventWindowTabsListItemPropsValueAsDict)
                    {
                        result.eventWindowTabs.Add(entry.Value.IntValue);
                    }
                }
            }
            result.challengeUserTask = model.ExtractInt("challengeUserTask", 0);
            result.challengeTaskGroup = model.ExtractInt("challengeTaskGroup", 0);
            // eventShopChests repeats the same reset and reading steps; each list is read on its
            // own.
            if (result.eventShopChests != null)
            {
                result.eventShopChests.Clear();
            }
            else
            {
                result.eventShopChests = new List<int>();
            }
            // Absent eventShopChests leaves that list empty without affecting the other two lists.
            TreeNode eventShopChestsListItemProps = model.ExtractNode("eventShopChests", null);
            if (eventShopChestsListItemProps != null)
            {
                List<TreeNode> eventShopChestsListItemPropsValue = eventShopChestsListItemProps.ListValue;
                if (eventShopChestsListItemPropsValue != null)
                {
                    for (int i = 0; i < eventShopChestsListItemPropsValue.Count; i++)
                    {
                        result.eventShopChests.Add(eventShopChestsListItemPropsValue[i].IntValue);
                    }
                }
                else
                {
                    Dictionary<string, TreeNode> eventShopChestsListItemPropsValueAsDict = eventShopChestsListItemProps.DictionaryValue;
                    foreach (KeyValuePair<string, TreeNode> entry in eventShopChestsListItemPropsValueAsDict)
                    {
                        result.eventShopChests.Add(entry.Value.IntValue);
                    }
                }
            }
            result.overallRating = model.ExtractInt("overallRating", 0);
            result.dailyRating = model.ExtractInt("dailyRating", 0);
            result.eventMoneyStoreGroup = model.ExtractInt("eventMoneyStoreGroup", 0);
            // fairCarouselPictureAssetName is published right after it is read.
            result.fairCarouselPictureAssetName = model.ExtractString("fairCarouselPictureAssetName",null);
			ValueObjectSerializer.PublishAssetName(result.fairCarouselPictureAssetName);
            result.battleBonusEvent = model.ExtractInt("battleBonusEvent", 0);
            // battleBonusAttr is a plain string; battleBonusPictureAssetName below is the
            // published one.
            result.battleBonusAttr = model.ExtractString("battleBonusAttr",null);
            result.battleBonusPictureAssetName = model.ExtractString("battleBonusPictureAssetName",null);
			ValueObjectSerializer.PublishAssetName(result.battleBonusPictureAssetName);
            result.windowFrontPictureAssetName = model.ExtractString("windowFrontPictureAssetName",null);
			ValueObjectSerializer.PublishAssetName(result.windowFrontPictureAssetName);
            // The window front and back pictures are the last two published names.
            result.windowBackPictureAssetName = model.ExtractString("windowBackPictureAssetName",null);
			ValueObjectSerializer.PublishAssetName(result.windowBackPictureAssetName);
			return;
		}
	}
}
