/*
 * Holds the client's copy of the game content in one shared object. Keyed tables are
 * ObjectStorage<int, T> types such as ContentStorage, and one-record tables are ContentValue. Load
 * gives each table its own subtree of the content tree, finding it by a key built from the record
 * type's name. Other code then reads records through Instance or Get; for example, chest rewards
 * look up items by id and clan chat data looks up emblems by id.
 */
using GARDETOR.GOB;
using GARDETOR.GOB.Codegen;
using GARDETOR.Profile.Descriptors;
using GARDETOR.Profile.SaleBundles;
using PrideRen.StreamSerialization.TreeNodeContainer;

/// <summary>
/// The game content the server sends, one table per kind of record.
/// </summary>
public class ContentMap
{
    /// <summary>
    /// This object is built once, when the class is first used. Instance and Get both return it, so
    /// every caller sees the tables that the last Load filled.
    /// </summary>
    private static readonly ContentMap _instance = new ContentMap();

    /// <summary>
    /// Item records; ChestRewardVO turns a reward's item id into its record through GetObjectByKey
    /// on this table.
    /// </summary>
    public readonly ContentStorage<Items> itemsStorage = new ContentStorage<Items>();
    /// <summary>
    /// This table is read through the generic Load like the others. Its record type, and so its
    /// tree key, is the T fixed by its ObjectStorage&lt;int, T&gt; base, not the name of this
    /// class.
    /// </summary>
    public readonly StoreItemsStorageData storeItemsStorage = new StoreItemsStorageData();
    public readonly ContentStorage<PaymentPositions> paymentPositions = new ContentStorage<PaymentPositions>();
    public readonly ContentStorage<SaleBundles> saleBundles = new ContentStorage<SaleBundles>();
    public readonly ContentStorage<MoneyTypes> moneyTypesStorage = new ContentStorage<MoneyTypes>();
    public readonly ContentStorage<RollGroups> rollGroups = new ContentStorage<RollGroups>();
    public readonly ContentStorage<ChestDecorations> chestDecorations = new ContentStorage<ChestDecorations>();
    public readonly ContentStorage<ChestContentItems> chestContentItems = new ContentStorage<ChestContentItems>();
    public readonly ContentStorage<Spinners> spinners = new ContentStorage<Spinners>();
    public readonly ContentStorage<ItemSkins> itemSkins = new ContentStorage<ItemSkins>();
    public readonly ContentStorage<ItemSlots> itemSlotsDataStorage = new ContentStorage<ItemSlots>();
    public readonly ContentStorage<Events> eventStorage = new ContentStorage<Events>();
    public readonly ContentStorage<EventDecorations> eventDecorations = new ContentStorage<EventDecorations>();
    public readonly ContentStorage<EventRewards> eventRewards = new ContentStorage<EventRewards>();
    public readonly ContentStorage<EventWindowTabs> eventWindowTabs = new ContentStorage<EventWindowTabs>();
    public readonly ContentStorage<Countries> countries = new ContentStorage<Countries>();
    /// <summary>
    /// DefaultSpinningWheelFactory scans this whole table and makes a wheel only when some item
    /// here has that wheel's spinnerId.
    /// </summary>
    public readonly ContentStorage<SpinnerItems> spinnerItems = new ContentStorage<SpinnerItems>();
    public readonly ContentStorage<OfferRewards> offerRewards = new ContentStorage<OfferRewards>();
    public readonly ContentStorage<UserTasks> userTasks = new ContentStorage<UserTasks>();
    public readonly ContentStorage<UserTaskGoals> userTaskGoals = new ContentStorage<UserTaskGoals>();
    public readonly ContentStorage<TaskTypes> taskTypes = new ContentStorage<TaskTypes>();
    public readonly ContentStorage<UserRatings> userRatings = new ContentStorage<UserRatings>();
    public readonly ContentStorage<UserLevelSteps> userLevelSteps = new ContentStorage<UserLevelSteps>();
    public readonly ContentStorage<LeagueLabels> leagueStorage = new ContentStorage<LeagueLabels>();
    public readonly ContentStorage<LobbyAdverts> lobbyAdverts = new ContentStorage<LobbyAdverts>();
    /// <summary>
    /// ClanChatDataVO.Emblems looks ids up here; ids not found are dropped from a clan's emblem
    /// list.
    /// </summary>
    public readonly ContentStorage<ClanEmblems> clanEmblems = new ContentStorage<ClanEmblems>();
    public readonly ContentStorage<Maps> mapsDataStorage = new ContentStorage<Maps>();
    public readonly ContentStorage<BattleModeTypes> battleModeTypesStorage = new ContentStorage<BattleModeTypes>();
    public readonly ContentStorage<FightEffect> fightEffects = new ContentStorage<FightEffect>();
    public readonly ContentStorage<ItemGrades> itemGrades = new ContentStorage<ItemGrades>();
    public readonly ContentStorage<ItemQualities> itemQualities = new ContentStorage<ItemQualities>();
    public readonly ContentStorage<ItemKinds> itemKinds = new ContentStorage<ItemKinds>();
    public readonly ContentStorage<ItemVisualKind> itemVisualKinds = new ContentStorage<ItemVisualKind>();
    public readonly ContentStorage<ItemVisualCategory> itemVisualCategories = new ContentStorage<ItemVisualCategory>();
    public readonly ContentStorage<StoreGroups> storeGroups = new ContentStorage<StoreGroups>();
    public readonly ContentStorage<PlayItem> playItems = new ContentStorage<PlayItem>();
    public readonly ContentStorage<Skills> skills = new ContentStorage<Skills>();
    /// <summary>
    /// A one-record table keeps the first record of its subtree, or null when there is none, so
    /// readers of Value must allow for null.
    /// </summary>
    public readonly ContentValue<Settings> settings = new ContentValue<Settings>();
    public readonly ContentValue<ChatSettings> chatSettings = new ContentValue<ChatSettings>();
    public readonly ContentStorage<ChatChannels> chatChannels = new ContentStorage<ChatChannels>();
    public readonly ContentStorage<ChatDecorations> chatDecorations = new ContentStorage<ChatDecorations>();
    /// <summary>
    /// The clan view reads createCondition from this Value when it checks whether the user may
    /// create a clan.
    /// </summary>
    public readonly ContentValue<ClanSettings> clanSettings = new ContentValue<ClanSettings>();
    public readonly ContentValue<TutorialSettings> tutorialSettings = new ContentValue<TutorialSettings>();
    public readonly ContentStorage<TutorialNodeTips> tutorialNodeTips = new ContentStorage<TutorialNodeTips>();

    public static ContentMap Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// This is a second name for the same singleton that Instance returns.
    /// </summary>
    public static ContentMap Get
    {
        get { return _instance; }
    }

    /// <summary>
    /// Fills every table from the content tree: a dictionary of tables named by their record type
    /// starting in lower case ("items", "storeItems", "settings", ...). A table is a dictionary of
    /// records by id, or a list of them by position; a table missing from the tree is emptied.
    /// </summary>
    public void Load(TreeNode contentTree)
    {
        // Each table reads only its own subtree, so these calls do not depend on one another's
        // order.
        Load(itemsStorage, contentTree);
        Load(storeItemsStorage, contentTree);
        Load(paymentPositions, contentTree);
        Load(saleBundles, contentTree);
        Load(moneyTypesStorage, contentTree);
        Load(rollGroups, contentTree);
        Load(chestDecorations, contentTree);
        Load(chestContentItems, contentTree);
        Load(spinners, contentTree);
        Load(itemSkins, contentTree);
        Load(itemSlotsDataStorage, contentTree);
        Load(eventStorage, contentTree);
        Load(eventDecorations, contentTree);
        Load(eventRewards, contentTree);
        Load(eventWindowTabs, contentTree);
        Load(countries, contentTree);
        Load(spinnerItems, contentTree);
        Load(offerRewards, contentTree);
        Load(userTasks, contentTree);
        Load(userTaskGoals, contentTree);
        Load(taskTypes, contentTree);
        Load(userRatings, contentTree);
        Load(userLevelSteps, contentTree);
        Load(leagueStorage, contentTree);
        Load(lobbyAdverts, contentTree);
        Load(clanEmblems, contentTree);
        Load(mapsDataStorage, contentTree);
        Load(battleModeTypesStorage, contentTree);
        Load(fightEffects, contentTree);
        Load(itemGrades, contentTree);
        Load(itemQualities, contentTree);
        Load(itemKinds, contentTree);
        Load(itemVisualKinds, contentTree);
        Load(itemVisualCategories, contentTree);
        Load(storeGroups, contentTree);
        Load(playItems, contentTree);
        Load(skills, contentTree);
        // If a record is present and one is already held, the one-record table updates it in
        // place, so code that kept the old settings object sees the new values. An empty or
        // missing table sets Value to null instead.
        settings.Load(Table<Settings>(contentTree));
        chatSettings.Load(Table<ChatSettings>(contentTree));
        Load(chatChannels, contentTree);
        Load(chatDecorations, contentTree);
        clanSettings.Load(Table<ClanSettings>(contentTree));
        tutorialSettings.Load(Table<TutorialSettings>(contentTree));
        Load(tutorialNodeTips, contentTree);
    }

    /// <summary>
    /// Accepts any int-keyed ObjectStorage, so ContentStorage fields and StoreItemsStorageData
    /// share it. T is inferred from the table's type and only decides the tree key.
    /// </summary>
    private static void Load<T>(ObjectStorage<int, T> table, TreeNode contentTree) where T : class
    {
        table.Load(Table<T>(contentTree));
    }

    private static TreeNode Table<T>(TreeNode contentTree)
    {
        // Only the first character of the record type's name is lowered: Items gives "items",
        // ItemVisualKind gives "itemVisualKind", and ChatSettings gives "chatSettings". Renaming a
        // record class therefore changes which part of the tree it reads.
        return contentTree.ExtractNode(char.ToLowerInvariant(typeof(T).Name[0]) + typeof(T).Name.Substring(1));
    }
}
