/*
 * Builds content and user data from small JSON texts, turned into TreeNode trees, and checks how
 * they are deserialized, looked up and used to evaluate conditions. The constructor resets the
 * engine and the serializer registry and loads both ContentMap and UserDataMap, and xUnit builds a
 * new instance for each test, so every test starts from the same fixture. Holds turns a condition
 * into a tree with GoBJsTree and evaluates it with ElmenexHelpers against that fixture. Tests that
 * set static hooks put them back in finally blocks, so a failed assertion cannot leak into later
 * tests.
 */
using System.Collections.Generic;
using System.Linq;
using evbenia.Helpers.Localization;
using GARDETOR.GOB.Codegen;
using GARDETOR.GOB.JsTree;
using GARDETOR.Profile.Descriptors;
using GARDETOR.Profile.SaleBundles;
using Newtonsoft.Json.Linq;
using PrideRen.StreamSerialization.TreeNodeContainer;
using UnityEngine;
using Xunit;
using Model = PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int>;

public class ContentTests
{
    public ContentTests()
    {
        Engine.Reset();
        ValueObjectSerializer.Refresh();
        ContentMap.Instance.Load(Tree(@"{
            'items': {'1': {'id': 1, 'title': 'Rifle'}, '2': {'id': 2, 'title': 'Key'}},
            'storeItems': {'10': {'id': 10, 'itemId': 1}, '11': {'id': 11, 'itemId': 1, 'groupItemId': 10}, '12': {'id': 12, 'itemId': 2}},
            'userTasks': {'7': {'id': 7, 'groups': [3]}, '8': {'id': 8, 'groups': [4]}},
            'userTaskGoals': {'70': {'id': 70, 'taskId': 7}, '71': {'id': 71, 'taskId': 7}},
            'userLevelSteps': {'1': {'levelTypeId': 100, 'level': 1, 'exp': 0}, '2': {'levelTypeId': 100, 'level': 2, 'exp': 50}, '3': {'levelTypeId': 1661, 'level': 9, 'exp': 0}},
            'settings': {'1': {'dailyQuestsLimit': 3}}}"));
        // The user refers to content loaded just above: tasks 900 and 901 use templates 7 and 8,
        // and the goals use 70 and 71. Attribute 100 is 60, which passes the level-2 step at exp
        // 50, so GetLevel is expected to give 2. Item a has grade 2 and no expiry, and item b has
        // grade 1 and an expiry.
        UserDataMap.Instance.Load(Tree(@"{
            'user': {'id': 42, 'nick': 'Ann', 'country': 'RU', 'regCountry': 'DE', 'flags': {'tester': true, 'vip': false}, 'attrs': {'100': 60}},
            'userItems': {'a': {'id': 'a', 'tpl': {'id': 5, 'gradeId': 2}}, 'b': {'id': 'b', 'tpl': {'id': 5, 'gradeId': 1}, 'expireTime': 4102444800.0}},
            'userTasks': [{'id': 900, 'tpl': {'id': 7}, 'reachTime': 10, 'taskGoalsCL': [{'tpl': {'id': 70}, 'reached': true}, {'tpl': {'id': 71}}]},
                        {'id': 901, 'tpl': {'id': 8}, 'finished': 5, 'cdTime': 4102444800.0}],
            'userBuffs': [{'id': 1, 'tpl': {'id': 33}}]}"));
    }

    private static TreeNode Tree(string json)
    {
        return ToNode(JToken.Parse(json));
    }

    /// <summary>
    /// Json.NET accepts the single-quoted texts. Large times are written with ".0" so they arrive
    /// as Float and become a double, because 4102444800 would not fit the int cast. Every other
    /// token type, null included, goes through the string cast.
    /// </summary>
    private static TreeNode ToNode(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                return new TreeNode(((JObject)token).Properties().ToDictionary(p => p.Name, p => ToNode(p.Value)));
            case JTokenType.Array:
                return new TreeNode(token.Select(ToNode).ToList());
            case JTokenType.Integer:
                return new TreeNode((int)token);
            case JTokenType.Float:
                return new TreeNode((double)token);
            case JTokenType.Boolean:
                return new TreeNode((bool)token);
            default:
                return new TreeNode((string)token);
        }
    }

    private static bool Holds(string condition)
    {
        return ElmenexHelpers.IsConditionValid(GoBJsTree.Get().ParseAsBlindTree(Tree(condition)));
    }

    [Fact]
    public void RecordIsFilledFromATreeAndUpdatedInPlace()
    {
        var assets = new List<string>();
        // Collects every asset name the serializer reports; it is unsubscribed in finally.
        ValueObjectSerializer.AssetNameFieldFound += assets.Add;
        try
        {
            var item = ValueObjectSerializer.Deserialize<Items>(Tree(@"{'id': 4, 'title': 'Axe', 'usable': true, 'assetName': 'axe',
                'skills': {'dmg': 1.5}, 'damageTypes': [2, 3], 'chestItemList': {'7': 'gold'}, 'useCondition': {'haveFlag': 'tester'}}"));
            Dictionary<string, double> skills = item.skills;

            // The string key '7' of chestItemList is read back with the int key 7.
            Assert.Equal((4, "Axe", true, 1.5, "gold"), (item.id, item.title, item.usable, item.skills["dmg"], item.chestItemList[7]));
            Assert.Equal(new[] { 2, 3 }, item.damageTypes);
            Assert.True(ElmenexHelpers.IsConditionValid(item.useCondition));
            Assert.Contains("axe", assets);

            // The update tree carries only id and skills, so every other field is expected to fall
            // back to its default.
            ValueObjectSerializer.Update(item, Tree("{'id': 4, 'skills': {'rate': 2}}"));

            // The dictionary object is kept and only its contents are replaced, so the old key
            // "dmg" is gone.
            Assert.Same(skills, item.skills);
            Assert.Equal(new[] { "rate" }, item.skills.Keys);
            Assert.Equal((null, false, 0), (item.title, item.usable, item.damageTypes.Count));
            Assert.Null(item.useCondition);
        }
        finally
        {
            ValueObjectSerializer.AssetNameFieldFound -= assets.Add;
        }
        // The storage is keyed by template id: 7 gives user task 900, whose goals come from
        // taskGoalsCL in order.
        UserTaskData task = UserDataMap.Instance.userTaskStorage.GetObjectByKey(7);
        Assert.Equal((900, 2, 70, true), (task.id, task.goals.Count, task.goals[0].tplId, task.goals[0].reached));
    }

    [Fact]
    public void SerializersOfTheOtherGeneratorVersionWorkThroughTheRegistry()
    {
        var bundle = ValueObjectSerializer.Deserialize<SaleBundles>(Tree("{'id': 3, 'dailyLimit': 2, 'visibleCondition': {'country': 'US'}}"));
        var roll = ValueObjectSerializer.Deserialize<RollGroups>(Tree("{'id': 6, 'openMoneyType': 2}"));

        // The bundle is hidden because its country US differs from the user's RU.
        Assert.Equal((3, 2, false), (bundle.id, bundle.dailyLimit, ElmenexHelpers.IsConditionValid(bundle.visibleCondition)));
        Assert.Equal((6, 2), (roll.id, roll.openMoneyType));
    }

    /// <summary>
    /// Builds the model tree by hand. A key that is left out (levelDownImpact) gives null, and an
    /// empty model clears levelUpImpact on update. A goal with no 'tpl' keeps tplId at 0.
    /// </summary>
    [Fact]
    public void ModelTreeGivesTheLevelImpactsAndAGoalWithoutTemplate()
    {
        var serializer = new UserLevelStepsSerializer();
        var model = new Model(null, null);
        model.Add(new Model("level", new TreeNode(2)));
        model.Add(new Model("levelUpImpact", Tree("{'haveFlag': 'vip'}")));
        var step = (UserLevelSteps)serializer.Deserialize(model);

        Assert.Equal((2, false, null), (step.level, ElmenexHelpers.IsConditionValid(step.levelUpImpact), step.levelDownImpact));
        serializer.Update(step, new Model(null, null));
        Assert.Null(step.levelUpImpact);

        var goalModel = new Model(null, null);
        goalModel.Add(new Model("id", new TreeNode(70)));
        var goal = (UserTaskData.GoalData)new GoalDataSerializer().Deserialize(goalModel);
        Assert.Equal((70, 0), (goal.id, goal.tplId));
    }

    [Fact]
    public void ContentPathGivesALobbyAdvertsVisibility()
    {
        // This load replaces the fixture's content, so only the two adverts exist for the rest of
        // this test.
        ContentMap.Instance.Load(Tree("{'lobbyAdverts': {'5': {'id': 5, 'visibleCondition': {'haveFlag': 'tester'}}, '6': {'id': 6, 'visibleCondition': {'haveFlag': 'vip'}}}}"));
        var provider = new GoBJsContentProvider();

        // The path is evaluated down to the condition's result: advert 5 needs the tester flag,
        // which the user has, and advert 6 needs vip, which is false.
        Assert.Equal(true, provider.GetContentByPath(new[] { new TreeNode("lobbyAdverts"), new TreeNode(5), new TreeNode("visibleCondition") }));
        Assert.Equal(false, provider.GetContentByPath(new[] { new TreeNode("lobbyAdverts"), new TreeNode(6), new TreeNode("visibleCondition") }));
    }

    [Fact]
    public void CountryPlatformAndLanguageConditions()
    {
        // Set before the language checks below, which compare against this locale both by name and
        // by number.
        SystemInfoHelper.GameLocale = Locale.Parse("ru-RU");

        Assert.True(Holds("{'country': 'RU'}") && Holds("{'regCountry': 'DE'}") && Holds("{'platform': 'linux'}") && Holds("{'platform': 32}"));
        // regCountry is DE, so a list holding only RU fails.
        Assert.False(Holds("{'country': 'DE'}") || Holds("{'regCountry': ['RU']}") || Holds("{'platform': 16}") || Holds("{'haveSkin': 16}"));
        Assert.True(Holds("{'language': 'ru-RU'}") && Holds("{'language': 1049}"));
        Assert.False(Holds("{'language': 'en'}") || Holds("{'language': 1033}"));
    }

    [Fact]
    public void FlagConditionsAndTheirCombinations()
    {
        // Flags come from user.flags: tester is true and vip is false. An absent flag counts as
        // not set, and not, or and and combine the results.
        Assert.True(Holds("{'haveFlag': 'tester'}") && Holds("{'not': {'haveFlag': 'vip'}}") && Holds("{'or': [{'haveFlag': 'vip'}, {'haveFlag': 'tester'}]}"));
        Assert.False(Holds("{'haveFlag': 'vip'}") || Holds("{'haveFlag': 'absent'}") || Holds("{'and': [{'haveFlag': 'tester'}, {'haveFlag': 'vip'}]}"));
    }

    [Fact]
    public void TaskStateConditions()
    {
        // Task 7 (user task 900) has a reachTime, so it is both assigned and reached, and content
        // puts it in group 3. Task 8 is finished, with a cdTime still ahead, and it is in group 4.
        Assert.True(Holds("{'isTaskAssigned': 7}") && Holds("{'isTaskReached': 7}") && Holds("{'isTaskAssignedFromGroup': 3}"));
        Assert.True(Holds("{'isTaskFinished': 8}") && Holds("{'isTaskInCd': 8}") && Holds("{'isTaskAssignedOrCdFromGroup': 4}"));
        Assert.True(Holds("{'isTaskGoalReached': 70}") && Holds("{'isTaskGoalInProgress': 71}"));
        // A finished task is not counted as assigned, and an unknown template such as 99 fails.
        Assert.False(Holds("{'isTaskAssigned': 8}") || Holds("{'isTaskFinished': 7}") || Holds("{'isTaskInCdFromGroup': 3}"));
        Assert.False(Holds("{'isTaskGoalReached': 71}") || Holds("{'isTaskGoalInProgress': 70}") || Holds("{'isTaskAssigned': 99}"));
    }

    [Fact]
    public void ItemAndBuffConditions()
    {
        Assert.True(Holds("{'haveGradedItem': [5, 2]}") && Holds("{'haveGradedItem': [5, 1.9]}") && Holds("{'haveBuff': 33}"));
        // Grade 3 is above both template-5 items (grades 2 and 1), and no item has template 6.
        Assert.False(Holds("{'haveGradedItem': [5, 3]}") || Holds("{'haveGradedItem': [6, 2]}") || Holds("{'haveBuff': 34}"));
        Assert.True(Holds("{'itemByTplId': [5, {'haveFlag': 'tester'}, false]}"));
        Assert.False(Holds("{'itemByTplId': [6, true, {'haveFlag': 'vip'}]}"));
    }

    [Fact]
    public void OnScreenItemIsTheSkinsWearerOrTheFallback()
    {
        // With no skin item set, the condition fails.
        Assert.False(Holds("{'onScreenItem': [true, false]}"));
        MetaItemForSkin.SkinUserItemData = UserDataMap.Instance.userItemsStorage.GetObjectByKey("a");
        try
        {
            // Item a is now the skin's wearer, so the same condition holds.
            Assert.True(Holds("{'onScreenItem': [true, false]}"));
        }
        finally
        {
            MetaItemForSkin.SkinUserItemData = null;
        }
    }

    [Fact]
    public void EffectConditionLooksAtTheLocalPlayersEffects()
    {
        // There is no local player yet, so there are no effects to match.
        Assert.False(Holds("{'haveEffect': 12}"));
        TransportHelper.LocalPlayer = new TransportHelper.Player();
        // Effects are matched by fightEffectId (12) and not by their key "e1".
        TransportHelper.LocalPlayer.effects["e1"] = new EffectVO(Tree("{'id': 'e1', 'fightEffectId': 12}"));
        try
        {
            Assert.True(Holds("{'haveEffect': 12}"));
            Assert.False(Holds("{'haveEffect': 13}"));
        }
        finally
        {
            TransportHelper.LocalPlayer = null;
        }
    }

    [Fact]
    public void ExpireItemConditionComparesTheExpiryWithServerTimeAhead()
    {
        Assert.True(Holds("{'haveExpireItem': [5, 0]}") && Holds("{'haveExpireItem': [5, 3000000000.0]}"));
        // No item has template 6, so that case fails for any time.
        Assert.False(Holds("{'haveExpireItem': [5, 60]}") || Holds("{'haveExpireItem': [6, 0]}"));
    }

    [Fact]
    public void MissingConditionHoldsAndBrokenOnesDoNot()
    {
        // A missing condition (null tree) counts as holding.
        Assert.True(ElmenexHelpers.IsConditionValid(GoBJsTree.Get().ParseAsBlindTree(null)));
        // An unknown key, an empty argument, and two keys in one object each make the condition
        // fail.
        Assert.False(Holds("{'noSuchCondition': 1}") || Holds("{'haveFlag': []}") || Holds("{'country': 'RU', 'haveFlag': 'tester'}"));
    }

    [Fact]
    public void ContentIsFoundByKeyAndByIndex()
    {
        ContentMap content = ContentMap.Get;
        Items rifle = content.itemsStorage.GetObjectByKey(1);
        Items missing;

        Assert.Equal("Rifle", rifle.title);
        Assert.False(content.itemsStorage.TryGetObjectByKey(3, out missing));
        Assert.Null(content.paymentPositions.GetObjectByKey(1));
        // Both store items 10 and 11 point at item 1, and they come back in this order.
        Assert.Equal(new[] { 10, 11 }, content.storeItemsStorage.itemIdIndex.Search(1).Select(x => x.id));
        Assert.Equal(new[] { 11 }, content.storeItemsStorage.groupItemIndex.Search(10).Select(x => x.id));
        // A search with no match gives null, not an empty list.
        Assert.Null(content.storeItemsStorage.itemIdIndex.Search(3));
        Assert.Equal(3, content.settings.Value.dailyQuestsLimit);
        // Goal 71 leads to task 7, whose groups are [3].
        Assert.Equal(new[] { 3 }, content.userTaskGoals.GetObjectByKey(71).Task.groups);

        // Reloading with only item 1 updates the stored object in place, drops item 2 and clears
        // settings.
        ContentMap.Instance.Load(Tree("{'items': {'1': {'id': 1, 'title': 'Carbine'}}}"));

        Assert.Same(rifle, content.itemsStorage.GetObjectByKey(1));
        Assert.Equal(("Carbine", 1), (rifle.title, content.itemsStorage.GetObjects().Count));
        Assert.Null(content.settings.Value);
    }

    [Fact]
    public void UserDataFillsTheCurrentUser()
    {
        UserData user = UserStorage.Get.CurrentUser;

        Assert.Equal((true, "Ann", 2), (user.IsValidUser, user.nick, user.GetLevel()));
        // The multi-index keeps both items of template 5, a then b.
        Assert.Equal(new[] { "a", "b" }, UserDataMap.Instance.userItemsStorage.itemTplIdIndexMult.Search(5).Select(x => x.id));
        var member = ValueObjectSerializer.Deserialize<PartyMember>(Tree("{'id': 3, 'userMiniData': {'id': 42, 'nick': 'Ann'}}"));
        // userMiniData id 42 matches the current user, so the member counts as self and not empty.
        Assert.Equal((3, "Ann", false, true), (member.id, member.chatData.nick, member.IsEmpty, member.IsSelf));
    }

    [Fact]
    public void UnregisteredTypeAndMissingKeysGiveDefaults()
    {
        // ContentTests has no registered serializer, so the result is null rather than an
        // exception.
        Assert.Null(ValueObjectSerializer.Deserialize<ContentTests>(Tree("{'id': 1}")));
        Countries country = ValueObjectSerializer.Deserialize<Countries>(Tree("{'code': 'ru'}"));
        // Keys missing from the tree leave id at 0 and title at null.
        Assert.Equal((0, "ru", null), (country.id, country.code, country.title));
    }
}
