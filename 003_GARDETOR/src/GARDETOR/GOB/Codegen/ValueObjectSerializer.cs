/*
 * Keeps a static table that maps a requested CLR type to one shared ValueObjectSerializer instance
 * and routes generic Deserialize and Update calls to that instance. The table starts empty, and
 * Refresh is what fills it here, so lookups made before Refresh runs find nothing. Each entry
 * point has two overloads, one taking a LuasrvModel<TreeNode, int> and one a plain TreeNode, and
 * both look up by the exact typeof(T). A failed lookup or a null target is logged at error level
 * and yields null or no change instead of throwing. PublishAssetName separately forwards non-empty
 * names to subscribers of AssetNameFieldFound.
 */
using GARDETOR.GOB.CustomData;
using GARDETOR.Profile.Descriptors;
using GARDETOR.Profile.SaleBundles;
using PrideRen.StreamSerialization.LuasrvModel;
using PrideRen.StreamSerialization.TreeNodeContainer;
using System;
using System.Collections.Generic;

namespace GARDETOR.GOB.Codegen
{
    /// <summary>
    /// Concrete serializers implement the four object-typed abstract members; the static generic
    /// wrappers below find the right instance and call those members, so callers never touch a
    /// subclass directly.
    /// </summary>
    public abstract class ValueObjectSerializer
    {
        /// <summary>
        /// Static event, so a handler stays attached across Refresh calls until it is removed; it
        /// is raised only through PublishAssetName.
        /// </summary>
        public static event Action<string> AssetNameFieldFound;

        /// <summary>
        /// The key is the exact type requested, not a base type or interface, so a subclass of a
        /// registered type gets no match. Each value is a single instance reused for every call of
        /// its type. The dictionary is public and mutable, so entries set here can be replaced or
        /// added from outside.
        /// </summary>
        public static readonly Dictionary<Type, ValueObjectSerializer> serializers = new Dictionary<Type, ValueObjectSerializer>();


        /// <summary>
        /// Rebuilds the whole table, so any entry registered outside RefreshInternal is lost each
        /// time this runs.
        /// </summary>
        public static void Refresh()
        {
            RefreshInternal();
        }

        /// <summary>
        /// Null or empty names are dropped, and with no handler attached the call does nothing.
        /// </summary>
        public static void PublishAssetName(string assetName)
        {
            if (!string.IsNullOrEmpty(assetName) && AssetNameFieldFound != null)
            {
              AssetNameFieldFound(assetName);
            }
        }

        /// <summary>
        /// Looks up by typeof(T), the compile-time type argument. For example,
        /// Deserialize&lt;Items&gt;(model) runs ItemsSerializer; if no entry exists, it logs the
        /// type and returns null.
        /// </summary>
        public static T Deserialize<T>(LuasrvModel<TreeNode, int> model) where T : class
        {
            ValueObjectSerializer serializer;
            if (serializers.TryGetValue(typeof(T), out serializer))
            {
                // The "as T" cast turns a result of the wrong type into null with no log entry, so
                // a null here does not always mean the lookup failed.
                return serializer.Deserialize(model) as T;
            }
            PrintFindSerializerError(typeof(T));
            return null;
        }

        /// <summary>
        /// Fills an existing object in place instead of creating one. The null check runs before
        /// the lookup, so a null target is logged as such even when T has no serializer. Because
        /// the key is typeof(T) and not result.GetType(), calling with T declared as object fails
        /// the lookup even if result is an Items.
        /// </summary>
        public static void Update<T>(T result, LuasrvModel<TreeNode, int> model) where T : class
        {
            if (result == null)
            {
                PrintNullSerializerError();
                return;
            }

            ValueObjectSerializer serializer;
            if (serializers.TryGetValue(typeof(T), out serializer))
            {
                // The instance receives result as object; the casting is up to the concrete
                // serializer.
                serializer.Update(result, model);
                return;
            }
            PrintFindSerializerError(typeof(T));
        }

        /// <summary>
        /// Per-type creation from the model wrapper; the static Deserialize&lt;T&gt; above reaches
        /// this overload.
        /// </summary>
        public abstract object Deserialize(LuasrvModel<TreeNode, int> model);
        /// <summary>
        /// Per-type in-place update from the model wrapper, reached only after the static wrapper
        /// has ruled out a null target.
        /// </summary>
        public abstract void Update(object obj, LuasrvModel<TreeNode, int> model);

        /// <summary>
        /// Same lookup and failure handling as the LuasrvModel overload; the compiler picks this
        /// one when the argument is typed as TreeNode.
        /// </summary>
        public static T Deserialize<T>(TreeNode model) where T : class
        {
            ValueObjectSerializer serializer;
            if (serializers.TryGetValue(typeof(T), out serializer))
            {
                return serializer.Deserialize(model) as T;
            }
            PrintFindSerializerError(typeof(T));
            return null;
        }

        /// <summary>
        /// Mirrors the LuasrvModel Update: a null target is logged and skipped, and a missing
        /// serializer is logged with the requested type.
        /// </summary>
        public static void Update<T>(T result, TreeNode model) where T : class
        {
            if (result == null)
            {
                PrintNullSerializerError();
                return;
            }

            ValueObjectSerializer serializer;
            if (serializers.TryGetValue(typeof(T), out serializer))
            {
                serializer.Update(result, model);
                return;
            }
            PrintFindSerializerError(typeof(T));
        }

        /// <summary>
        /// Per-type creation from a bare TreeNode.
        /// </summary>
        public abstract object Deserialize(TreeNode model);
        /// <summary>
        /// Per-type in-place update from a bare TreeNode.
        /// </summary>
        public abstract void Update(object obj, TreeNode model);

        /// <summary>
        /// Clearing first means a second Refresh leaves no stale instances. Assigning through the
        /// indexer overwrites an existing key instead of throwing as Add would, so if a type were
        /// listed twice, the later line would win.
        /// </summary>
        private static void RefreshInternal()
        {
            serializers.Clear();

            serializers[typeof(BattleModeTypes)] = new BattleModeTypesSerializer();
            serializers[typeof(ChatChannels)] = new ChatChannelsSerializer();
            serializers[typeof(ChatDecorations)] = new ChatDecorationsSerializer();
            serializers[typeof(ChatSettings)] = new ChatSettingsSerializer();
            serializers[typeof(ChestContentItems)] = new ChestContentItemsSerializer();
            serializers[typeof(ChestDecorations)] = new ChestDecorationsSerializer();
            serializers[typeof(ClanEmblemGroups)] = new ClanEmblemGroupsSerializer();
            serializers[typeof(ClanEmblems)] = new ClanEmblemsSerializer();
            serializers[typeof(ClanSettings)] = new ClanSettingsSerializer();
            serializers[typeof(CollagePic)] = new CollagePicSerializer();
            serializers[typeof(ControllerSettings)] = new ControllerSettingsSerializer();
            serializers[typeof(Countries)] = new CountriesSerializer();
            serializers[typeof(CrossPromos)] = new CrossPromosSerializer();
            serializers[typeof(Currencies)] = new CurrenciesSerializer();
            serializers[typeof(DamageTypes)] = new DamageTypesSerializer();
            serializers[typeof(EventDecorations)] = new EventDecorationsSerializer();
            serializers[typeof(EventGroups)] = new EventGroupsSerializer();
            serializers[typeof(EventRewards)] = new EventRewardsSerializer();
            serializers[typeof(Events)] = new EventsSerializer();
            serializers[typeof(EventWindowTabs)] = new EventWindowTabsSerializer();
            serializers[typeof(FightEffect)] = new FightEffectSerializer();
            serializers[typeof(FightMemberSkins)] = new FightMemberSkinsSerializer();
            serializers[typeof(FightRewardElems)] = new FightRewardElemsSerializer();
            serializers[typeof(FightSettings)] = new FightSettingsSerializer();
            serializers[typeof(FriendSettings)] = new FriendSettingsSerializer();
            serializers[typeof(GenericTaskGoals)] = new GenericTaskGoalsSerializer();
            serializers[typeof(GenericTasks)] = new GenericTasksSerializer();
            serializers[typeof(InterfaceSkillJSTree)] = new InterfaceSkillJSTreeSerializer();
            serializers[typeof(ItemClasses)] = new ItemClassesSerializer();
            serializers[typeof(ItemGlyphs)] = new ItemGlyphsSerializer();
            serializers[typeof(ItemGrades)] = new ItemGradesSerializer();
            serializers[typeof(ItemKinds)] = new ItemKindsSerializer();
            serializers[typeof(ItemQualities)] = new ItemQualitiesSerializer();
            serializers[typeof(Items)] = new ItemsSerializer();
            serializers[typeof(ItemSkins)] = new ItemSkinsSerializer();
            serializers[typeof(ItemSlots)] = new ItemSlotsSerializer();
            serializers[typeof(ItemVisualCategory)] = new ItemVisualCategorySerializer();
            serializers[typeof(ItemVisualKind)] = new ItemVisualKindSerializer();
            serializers[typeof(LangTemplates)] = new LangTemplatesSerializer();
            serializers[typeof(LeagueLabels)] = new LeagueLabelsSerializer();
            serializers[typeof(LevelSteps)] = new LevelStepsSerializer();
            serializers[typeof(LobbyAdverts)] = new LobbyAdvertsSerializer();
            serializers[typeof(LocalNotificationCategories)] = new LocalNotificationCategoriesSerializer();
            serializers[typeof(LocalNotifications)] = new LocalNotificationsSerializer();
            serializers[typeof(LocalSettings)] = new LocalSettingsSerializer();
            serializers[typeof(MapAdvice)] = new MapAdviceSerializer();
            serializers[typeof(MapModePoints)] = new MapModePointsSerializer();
            serializers[typeof(MapModes)] = new MapModesSerializer();
            serializers[typeof(Maps)] = new MapsSerializer();
            serializers[typeof(MoneyTypes)] = new MoneyTypesSerializer();
            serializers[typeof(News)] = new NewsSerializer();
            serializers[typeof(OfferCollage)] = new OfferCollageSerializer();
            serializers[typeof(OfferRewards)] = new OfferRewardsSerializer();
            serializers[typeof(OfferVisualCategories)] = new OfferVisualCategoriesSerializer();
            serializers[typeof(PartySettings)] = new PartySettingsSerializer();
            serializers[typeof(PartyTypes)] = new PartyTypesSerializer();
            serializers[typeof(PaymentPositions)] = new PaymentPositionsSerializer();
            serializers[typeof(Perks)] = new PerksSerializer();
            serializers[typeof(PlatformAchievements)] = new PlatformAchievementsSerializer();
            serializers[typeof(PlayItem)] = new PlayItemSerializer();
            serializers[typeof(PresetCollagePic)] = new PresetCollagePicSerializer();
            serializers[typeof(ProfileStatistics)] = new ProfileStatisticsSerializer();
            serializers[typeof(ReportTemplates)] = new ReportTemplatesSerializer();
            serializers[typeof(ReportProblems)] = new ReportProblemsSerializer();
            serializers[typeof(RollGroups)] = new RollGroupsSerializer();
            serializers[typeof(SaleBundles)] = new SaleBundlesSerializer();
            serializers[typeof(Settings)] = new SettingsSerializer();
            serializers[typeof(SkillGroups)] = new SkillGroupsSerializer();
            serializers[typeof(Skills)] = new SkillsSerializer();
            serializers[typeof(SpinnerItems)] = new SpinnerItemsSerializer();
            serializers[typeof(Spinners)] = new SpinnersSerializer();
            serializers[typeof(StoreGroups)] = new StoreGroupsSerializer();
            serializers[typeof(StoreItems)] = new StoreItemsSerializer();
            serializers[typeof(TaskGroups)] = new TaskGroupsSerializer();
            serializers[typeof(TaskTypes)] = new TaskTypesSerializer();
            serializers[typeof(TutorialNodes)] = new TutorialNodesSerializer();
            serializers[typeof(TutorialNodeTips)] = new TutorialNodeTipsSerializer();
            serializers[typeof(TutorialSettings)] = new TutorialSettingsSerializer();
            serializers[typeof(UserLevelSteps)] = new UserLevelStepsSerializer();
            serializers[typeof(UserRatings)] = new UserRatingsSerializer();
            serializers[typeof(UserTaskGoals)] = new UserTaskGoalsSerializer();
            serializers[typeof(UserTasks)] = new UserTasksSerializer();
            serializers[typeof(Weapon)] = new WeaponSerializer();
            serializers[typeof(WeaponSights)] = new WeaponSightsSerializer();

            // From here the keys are types from other namespaces imported above. Lookup treats
            // them exactly like the earlier entries.
            serializers[typeof(PrivateMatchInfoCD)] = new PrivateMatchInfoCDSerializer();
            serializers[typeof(PrivateMatchPlayerCD)] = new PrivateMatchPlayerCDSerializer();
            serializers[typeof(UserBuffData)] = new UserBuffDataSerializer();
            serializers[typeof(UserData)] = new UserDataSerializer();
            serializers[typeof(UserEventData)] = new UserEventDataSerializer();
            serializers[typeof(UserItemData)] = new UserItemDataSerializer();
            serializers[typeof(UserTaskData)] = new UserTaskDataSerializer();
            // A nested type is a distinct key from its outer type, so GoalData needs its own entry
            // to be found.
            serializers[typeof(UserTaskData.GoalData)] = new GoalDataSerializer();

            serializers[typeof(ClanChatDataVO)] = new ClanChatDataVOSerializer();
            serializers[typeof(ChatDataVO)] = new ChatDataVOSerializer();
            serializers[typeof(ClanInviteVO)] = new ClanInviteVOSerializer();
            serializers[typeof(FightResultMemberVO)] = new FightResultMemberVOSerializer();
            serializers[typeof(FightResultTeamVO)] = new FightResultTeamVOSerializer();
            serializers[typeof(FullFightResultVO)] = new FullFightResultVOSerializer();
            serializers[typeof(ShortFightResultVO)] = new ShortFightResultVOSerializer();
            serializers[typeof(UserRatingsData)] = new UserRatingsDataSerializer();
            serializers[typeof(UserRatingsResponse)] = new UserRatingsResponseSerializer();
            serializers[typeof(UserRatingsItem)] = new UserRatingsItemSerializer();

            // Each type in this group has its own entry, so a type reached only through one of
            // these objects still needs its own line to be found by a direct Deserialize or Update
            // call.
            serializers[typeof(ClanRequest)] = new ClanRequestSerializer();
            serializers[typeof(ClanMember)] = new ClanMemberSerializer();
            serializers[typeof(ClanData)] = new ClanDataSerializer();
            serializers[typeof(UserClanData)] = new UserClanDataSerializer();

            serializers[typeof(UserFriendData)] = new UserFriendDataSerializer();

            serializers[typeof(PartyMember)] = new PartyMemberSerializer();
            // The last registration; any type added to the program needs a line in this method, or
            // its calls end in PrintFindSerializerError.
            serializers[typeof(UserPartyData)] = new UserPartyDataSerializer();
        }

        /// <summary>
        /// Called after every failed lookup in all four static entry points, passing the requested
        /// type, not the runtime type of any object.
        /// </summary>
        private static void PrintFindSerializerError(Type type)
        {
            // The type is formatted into the message, so the log shows which typeof(T) had no
            // entry.
            Logs.AddFormat("ValueObjectSerializer could not find serializer for {0}", LoggerLevel.ERROR, type);
        }

        /// <summary>
        /// Reached only from the two Update wrappers, before any lookup happens.
        /// </summary>
        private static void PrintNullSerializerError()
        {
            // The message does not name a type because the null check runs before any type is
            // looked up.
            Logs.Add("ValueObjectSerializer can't update null variables", LoggerLevel.ERROR);
        }
    }
}
