/*
 * Fills a Settings object from one of two parsed input shapes: a LuasrvModel looked up by field
 * name, or a TreeNode. Each shape has a Deserialize that builds a new Settings and an Update that
 * casts a given object to Settings. Both hand off to the matching UpdateInternal, which assigns
 * the fields in a fixed order and calls OnDeserialize last. Collection fields are emptied and
 * refilled in place rather than replaced, so one Settings instance can be refreshed many times.
 * Only the TreeNode path parses condition sub-nodes through the shared GoBJsTree instance and
 * passes some picture strings to PublishAssetName.
 */
using System.Collections.Generic;
using GARDETOR.GOB.JsTree;

namespace GARDETOR.GOB.Codegen
{
	/// <summary>
	/// Sealed serializer for the Settings type. It overrides the four ValueObjectSerializer entry
	/// points and declares no fields, so no state is carried from one call to the next.
	/// </summary>
	public sealed class SettingsSerializer : ValueObjectSerializer
	{
		/// <summary>
		/// Parameterless constructor with an empty body; there is nothing to set up because every
		/// call works only on its arguments.
		/// </summary>
		public SettingsSerializer()
		{
		}
		/// <summary>
		/// Builds a fresh Settings and fills it from the model. Whether Settings starts its
		/// collections as null or preallocated, UpdateInternal leaves each one as an instance
		/// holding only the new data.
		/// </summary>
		public override object Deserialize(PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
		{
			var obj = new Settings();
			// The object is handed out only after it is fully filled and OnDeserialize has run, so
			// callers never see a half-built instance.
			UpdateInternal(obj, model);
			return obj;
		}
		
		/// <summary>
		/// Refreshes an existing object in place. The cast throws InvalidCastException if obj is
		/// not a Settings. A null obj passes the cast and then fails with NullReferenceException on
		/// the first field assignment in UpdateInternal.
		/// </summary>
		public override void Update(object obj, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
		{
			var valueObject = (Settings)obj;
			UpdateInternal(valueObject, model);
		}
		
		/// <summary>
		/// Reads each field by its exact key string through the model's indexer and wraps the entry
		/// with ElmenexHelpers.GetContainer before taking the typed value. The key strings are the
		/// input names, so renaming a Settings field must leave its key string unchanged here and
		/// in the TreeNode overload unless the data changes too.
		/// </summary>
		private void UpdateInternal(Settings result, PrideRen.StreamSerialization.LuasrvModel.LuasrvModel<PrideRen.StreamSerialization.TreeNodeContainer.TreeNode, int> model)
		{
			// Integer fields take IntValue straight from the container. Nothing here range-checks
			// them, so zero or negative values pass through unchanged.
			result.id = ElmenexHelpers.GetContainer(model["id"]).IntValue;
			result.projectTitle = ElmenexHelpers.GetContainer(model["projectTitle"]).StringValue;
			result.dummyText = ElmenexHelpers.GetContainer(model["dummyText"]).StringValue;
			result.offlineDelay = ElmenexHelpers.GetContainer(model["offlineDelay"]).IntValue;
			result.dailyQuestLimit = ElmenexHelpers.GetContainer(model["dailyQuestLimit"]).IntValue;
			result.mailFrom = ElmenexHelpers.GetContainer(model["mailFrom"]).StringValue;
			result.mailFromTitle = ElmenexHelpers.GetContainer(model["mailFromTitle"]).StringValue;
			result.matchmakerQueueId = ElmenexHelpers.GetContainer(model["matchmakerQueueId"]).StringValue;
			// timeBetweenPing keeps the full double, unlike the fields further down that are cast
			// to float.
			result.timeBetweenPing = ElmenexHelpers.GetContainer(model["timeBetweenPing"]).DoubleValue;
			result.overDamage = ElmenexHelpers.GetContainer(model["overDamage"]).IntValue;
			result.maxAchieves = ElmenexHelpers.GetContainer(model["maxAchieves"]).IntValue;
			
			
			
			// This overload reads only scalar keys up to presetsMaxLimit. The condition-tree
			// fields that the TreeNode overload assigns among these keys are not touched, so after
			// an Update through this path they keep their earlier values.
			result.clientVersion = ElmenexHelpers.GetContainer(model["clientVersion"]).StringValue;
			result.clientAppUrl = ElmenexHelpers.GetContainer(model["clientAppUrl"]).StringValue;
			result.defaultAvatar = ElmenexHelpers.GetContainer(model["defaultAvatar"]).IntValue;
			result.userFightMember = ElmenexHelpers.GetContainer(model["userFightMember"]).IntValue;
			result.dailyTaskLimit = ElmenexHelpers.GetContainer(model["dailyTaskLimit"]).IntValue;
			// timeLatency is also stored as a double without narrowing.
			result.timeLatency = ElmenexHelpers.GetContainer(model["timeLatency"]).DoubleValue;
			
			
			// presetsMaxLimit is a plain int; no check ties it to the lists read below.
			result.presetsMaxLimit = ElmenexHelpers.GetContainer(model["presetsMaxLimit"]).IntValue;
			
			// Clear-or-create: an existing list is emptied and reused, so entries from a previous
			// Update do not survive, and any code holding this same list instance sees the new
			// contents. A null field gets a new list. Every collection below follows the same
			// pattern.
			if(result.splashScreens != null)
			{
				result.splashScreens.Clear();
			}
			else
			{
				result.splashScreens = new List<string>();
			}
			
			// A missing or null splashScreens entry skips the traversal, so the list stays empty
			// rather than the call failing.
			if (model["splashScreens"] != null)
			{
				// Children form a singly linked chain: Childs is the head, Next advances, and null
				// ends it, so items are appended in chain order.
				for (var child = model["splashScreens"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					// Null children and those that ElmenexHelpers.IsEmptyOrDefault flags are
					// skipped, so the list can be shorter than the child count; for example, three
					// children with an empty middle one give a two-item list.
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						result.splashScreens.Add(item.Container.StringValue);
					}
				}
			}
			
			// Same clear-or-create step and linked-chain fill as splashScreens, into a separate
			// list.
			if(result.splashScreensRs != null)
			{
				result.splashScreensRs.Clear();
			}
			else
			{
				result.splashScreensRs = new List<string>();
			}
			
			// As with splashScreens, a missing entry leaves splashScreensRs empty.
			if (model["splashScreensRs"] != null)
			{
				for (var child = model["splashScreensRs"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						result.splashScreensRs.Add(item.Container.StringValue);
					}
				}
			}
			
			// Back to scalar reads. defaultQuality and the two avatar fields are ints, and
			// onlyForwardRun is a bool.
			result.defaultQuality = ElmenexHelpers.GetContainer(model["defaultQuality"]).IntValue;
			result.onlyForwardRun = ElmenexHelpers.GetContainer(model["onlyForwardRun"]).BoolValue;
			result.inGIPlayFriendAvatar = ElmenexHelpers.GetContainer(model["inGIPlayFriendAvatar"]).IntValue;
			result.offlineFriendAvatar = ElmenexHelpers.GetContainer(model["offlineFriendAvatar"]).IntValue;
			// Profile link strings are stored as read, with no format check.
			result.userProfileUrl = ElmenexHelpers.GetContainer(model["userProfileUrl"]).StringValue;
			result.clanProfileUrl = ElmenexHelpers.GetContainer(model["clanProfileUrl"]).StringValue;
			// These values arrive as double and are cast to float, which rounds to the nearest
			// float; 0.1 becomes 0.1f, about 0.100000001. A double beyond float range becomes
			// infinity.
			result.damageDirStart = (float)ElmenexHelpers.GetContainer(model["damageDirStart"]).DoubleValue;
			result.damageDirMiddle = (float)ElmenexHelpers.GetContainer(model["damageDirMiddle"]).DoubleValue;
			result.damageDirEnd = (float)ElmenexHelpers.GetContainer(model["damageDirEnd"]).DoubleValue;
			result.autoHorizonSpeed = (float)ElmenexHelpers.GetContainer(model["autoHorizonSpeed"]).DoubleValue;
			result.autoHorizonTimer = (float)ElmenexHelpers.GetContainer(model["autoHorizonTimer"]).DoubleValue;
			result.autoHorizonMinAngle = (float)ElmenexHelpers.GetContainer(model["autoHorizonMinAngle"]).DoubleValue;
			result.autoAimFov = (float)ElmenexHelpers.GetContainer(model["autoAimFov"]).DoubleValue;
			result.autoAimFovTimer = (float)ElmenexHelpers.GetContainer(model["autoAimFovTimer"]).DoubleValue;
			result.lazyHpDelay = (float)ElmenexHelpers.GetContainer(model["lazyHpDelay"]).DoubleValue;
			result.lazyHpSpeed = (float)ElmenexHelpers.GetContainer(model["lazyHpSpeed"]).DoubleValue;
			// sendCheaterReportOnce sits among the float fields but is read as a bool.
			result.sendCheaterReportOnce = ElmenexHelpers.GetContainer(model["sendCheaterReportOnce"]).BoolValue;
			// toolbarHintTimeout is narrowed to float like the fields above.
			result.toolbarHintTimeout = (float)ElmenexHelpers.GetContainer(model["toolbarHintTimeout"]).DoubleValue;
			
			// Same clear-or-create step, here for an int-to-int dictionary.
			if(result.expChargeItems != null)
			{
				result.expChargeItems.Clear();
			}
			else
			{
				result.expChargeItems = new Dictionary<int, int>();
			}
			
			// A missing expChargeItems entry leaves the dictionary empty.
			if (model["expChargeItems"] != null)
			{
				for (var child = model["expChargeItems"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Each child's Key string is parsed as an int. The indexer assignment
						// makes a repeated key overwrite the earlier value instead of throwing;
						// children keyed "3" then "3" leave only the second value. A non-numeric
						// key makes int.Parse throw FormatException. That stops the update with
						// earlier fields already changed and later ones still holding old values.
						result.expChargeItems[int.Parse(item.Key)] = item.Container.IntValue;
		
					}
				}
			}
			
			// Same clear-or-create step for the int-to-string dictionary.
			if(result.specialSplashes != null)
			{
				result.specialSplashes.Clear();
			}
			else
			{
				result.specialSplashes = new Dictionary<int, string>();
			}
			
			if (model["specialSplashes"] != null)
			{
				for (var child = model["specialSplashes"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Same int key parsing and last-wins rule as expChargeItems, but the
						// stored value is the container's StringValue.
						result.specialSplashes[int.Parse(item.Key)] = item.Container.StringValue;
		
					}
				}
			}
			
			// A run of int scalars covering splash, quest, buff and local notification settings.
			result.tutorShowSplashCount = ElmenexHelpers.GetContainer(model["tutorShowSplashCount"]).IntValue;
			result.qualityStatRate = ElmenexHelpers.GetContainer(model["qualityStatRate"]).IntValue;
			result.dailyQuestsLimit = ElmenexHelpers.GetContainer(model["dailyQuestsLimit"]).IntValue;
			result.dailyQuestsEvent = ElmenexHelpers.GetContainer(model["dailyQuestsEvent"]).IntValue;
			result.dailyQuestsBuff = ElmenexHelpers.GetContainer(model["dailyQuestsBuff"]).IntValue;
			result.rollNotificationBuff = ElmenexHelpers.GetContainer(model["rollNotificationBuff"]).IntValue;
			result.bankDiscountBuff = ElmenexHelpers.GetContainer(model["bankDiscountBuff"]).IntValue;
			// The three local notification fields are plain ints read one after another.
			result.localDailyNotification = ElmenexHelpers.GetContainer(model["localDailyNotification"]).IntValue;
			result.localRollNotification = ElmenexHelpers.GetContainer(model["localRollNotification"]).IntValue;
			result.localDailyChestNotification = ElmenexHelpers.GetContainer(model["localDailyChestNotification"]).IntValue;
			
			// Same clear-or-create step for changeNickCost.
			if(result.changeNickCost != null)
			{
				result.changeNickCost.Clear();
			}
			else
			{
				result.changeNickCost = new Dictionary<int, int>();
			}
			
			if (model["changeNickCost"] != null)
			{
				for (var child = model["changeNickCost"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Same parsing as expChargeItems; for example, a child keyed "2" with
						// IntValue 100 yields changeNickCost[2] = 100.
						result.changeNickCost[int.Parse(item.Key)] = item.Container.IntValue;
		
					}
				}
			}
			
			// The nickname limits are read independently; nothing here checks that minNickLength
			// is at most maxNickLength.
			result.freeNickChangesCnt = ElmenexHelpers.GetContainer(model["freeNickChangesCnt"]).IntValue;
			result.minNickLength = ElmenexHelpers.GetContainer(model["minNickLength"]).IntValue;
			result.maxNickLength = ElmenexHelpers.GetContainer(model["maxNickLength"]).IntValue;
			// validateNickRe is kept as a raw string and is not compiled or checked here.
			result.validateNickRe = ElmenexHelpers.GetContainer(model["validateNickRe"]).StringValue;
			result.showLobbyAdverts = ElmenexHelpers.GetContainer(model["showLobbyAdverts"]).BoolValue;
			result.enableVK = ElmenexHelpers.GetContainer(model["enableVK"]).BoolValue;
			
			// Same clear-or-create step and linked-chain fill for vkLangs.
			if(result.vkLangs != null)
			{
				result.vkLangs.Clear();
			}
			else
			{
				result.vkLangs = new List<string>();
			}
			
			if (model["vkLangs"] != null)
			{
				for (var child = model["vkLangs"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Items that pass the empty check are appended as strings in chain order.
						result.vkLangs.Add(item.Container.StringValue);
					}
				}
			}
			
			// Group ids are ints and their URLs are strings, read in pairs.
			result.vkPlatformGroupId = ElmenexHelpers.GetContainer(model["vkPlatformGroupId"]).IntValue;
			result.vkPlatformGroupUrl = ElmenexHelpers.GetContainer(model["vkPlatformGroupUrl"]).StringValue;
			result.vkGameGroupId = ElmenexHelpers.GetContainer(model["vkGameGroupId"]).IntValue;
			result.vkGameGroupUrl = ElmenexHelpers.GetContainer(model["vkGameGroupUrl"]).StringValue;
			// In this overload the three picture strings are only stored; no PublishAssetName call
			// is made for them.
			result.vkGobGroupPictureUrl = ElmenexHelpers.GetContainer(model["vkGobGroupPictureUrl"]).StringValue;
			result.vkPlatformGroupPictureUrl = ElmenexHelpers.GetContainer(model["vkPlatformGroupPictureUrl"]).StringValue;
			result.vkFriendsPictureUrl = ElmenexHelpers.GetContainer(model["vkFriendsPictureUrl"]).StringValue;
			// A block of bool and string scalars for the lobby and customization flags.
			result.enableFB = ElmenexHelpers.GetContainer(model["enableFB"]).BoolValue;
			result.enableBuffInLobby = ElmenexHelpers.GetContainer(model["enableBuffInLobby"]).BoolValue;
			result.enableARModeInLobby = ElmenexHelpers.GetContainer(model["enableARModeInLobby"]).BoolValue;
			result.lobbyArSceneAssetName = ElmenexHelpers.GetContainer(model["lobbyArSceneAssetName"]).StringValue;
			result.showCustomizationDoubleWindow = ElmenexHelpers.GetContainer(model["showCustomizationDoubleWindow"]).BoolValue;
			
			// Same clear-or-create step and linked-chain fill for fbLangs.
			if(result.fbLangs != null)
			{
				result.fbLangs.Clear();
			}
			else
			{
				result.fbLangs = new List<string>();
			}
			
			if (model["fbLangs"] != null)
			{
				for (var child = model["fbLangs"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						result.fbLangs.Add(item.Container.StringValue);
					}
				}
			}
			
			// Back to int scalars for frame, booster and banner settings.
			result.frameLimit = ElmenexHelpers.GetContainer(model["frameLimit"]).IntValue;
			result.showUsersLevels = ElmenexHelpers.GetContainer(model["showUsersLevels"]).BoolValue;
			result.moneyBooster = ElmenexHelpers.GetContainer(model["moneyBooster"]).IntValue;
			result.afterBattleVideoRewardBooster = ElmenexHelpers.GetContainer(model["afterBattleVideoRewardBooster"]).IntValue;
			result.gpgsTrySignInCount = ElmenexHelpers.GetContainer(model["gpgsTrySignInCount"]).IntValue;
			result.lobbyBannerFlipTime = ElmenexHelpers.GetContainer(model["lobbyBannerFlipTime"]).IntValue;
			result.boosterPayPosition = ElmenexHelpers.GetContainer(model["boosterPayPosition"]).IntValue;
			// connectionRetryTimeWarning is narrowed from double to float.
			result.connectionRetryTimeWarning = (float)ElmenexHelpers.GetContainer(model["connectionRetryTimeWarning"]).DoubleValue;
			
			
			// The teamFightCondition tree, which the TreeNode overload reads just before this
			// flag, is not assigned in this overload.
			result.nearbyFightDisable = ElmenexHelpers.GetContainer(model["nearbyFightDisable"]).BoolValue;
			// The video ad fields are stored as plain strings.
			result.dailyChestVideoAd = ElmenexHelpers.GetContainer(model["dailyChestVideoAd"]).StringValue;
			result.questUnlockVideoAd = ElmenexHelpers.GetContainer(model["questUnlockVideoAd"]).StringValue;
			result.afterBattleWatchVideoAd = ElmenexHelpers.GetContainer(model["afterBattleWatchVideoAd"]).StringValue;
			result.noRewardVideoAd = ElmenexHelpers.GetContainer(model["noRewardVideoAd"]).StringValue;
			result.questProgressVideoAd = ElmenexHelpers.GetContainer(model["questProgressVideoAd"]).StringValue;
			result.questActivityVideoAd = ElmenexHelpers.GetContainer(model["questActivityVideoAd"]).StringValue;
			result.questChallengeVideoAd = ElmenexHelpers.GetContainer(model["questChallengeVideoAd"]).StringValue;
			result.crateCustomizeRewardVideo = ElmenexHelpers.GetContainer(model["crateCustomizeRewardVideo"]).StringValue;
			// rewardVideoRequestWaitTime stays a double, with no float cast.
			result.rewardVideoRequestWaitTime = ElmenexHelpers.GetContainer(model["rewardVideoRequestWaitTime"]).DoubleValue;
			result.canDisableQuestsPopup = ElmenexHelpers.GetContainer(model["canDisableQuestsPopup"]).BoolValue;
			result.vkGroupQuest = ElmenexHelpers.GetContainer(model["vkGroupQuest"]).IntValue;
			result.use3dTouch = ElmenexHelpers.GetContainer(model["use3dTouch"]).BoolValue;
			result.firstPaymentPositionPriority = ElmenexHelpers.GetContainer(model["firstPaymentPositionPriority"]).BoolValue;
			result.firstStoreItemInStoreId = ElmenexHelpers.GetContainer(model["firstStoreItemInStoreId"]).IntValue;
			result.firstPaymentPositionInStoreId = ElmenexHelpers.GetContainer(model["firstPaymentPositionInStoreId"]).IntValue;
			result.achievementsIcon = ElmenexHelpers.GetContainer(model["achievementsIcon"]).StringValue;
			result.orderDailyChestInStore = ElmenexHelpers.GetContainer(model["orderDailyChestInStore"]).IntValue;
			// buttonFightAnimationTimeOut is also kept as a double.
			result.buttonFightAnimationTimeOut = ElmenexHelpers.GetContainer(model["buttonFightAnimationTimeOut"]).DoubleValue;
			result.questsLobbyShowTimer = ElmenexHelpers.GetContainer(model["questsLobbyShowTimer"]).IntValue;
			result.offersLobbyShowTimer = ElmenexHelpers.GetContainer(model["offersLobbyShowTimer"]).IntValue;
			result.crossPromoLobbyShowTimer = ElmenexHelpers.GetContainer(model["crossPromoLobbyShowTimer"]).IntValue;
			result.mapModePlaysTillAskForRate = ElmenexHelpers.GetContainer(model["mapModePlaysTillAskForRate"]).IntValue;
			// minMapModeRateTime stays a double, while the timer fields around it are ints.
			result.minMapModeRateTime = ElmenexHelpers.GetContainer(model["minMapModeRateTime"]).DoubleValue;
			result.pushNotifRequestTitle = ElmenexHelpers.GetContainer(model["pushNotifRequestTitle"]).StringValue;
			result.pushNotifRequestDescription = ElmenexHelpers.GetContainer(model["pushNotifRequestDescription"]).StringValue;
			result.pushNotifRequestPictureUrl = ElmenexHelpers.GetContainer(model["pushNotifRequestPictureUrl"]).StringValue;
			result.videoHubJoinLink = ElmenexHelpers.GetContainer(model["videoHubJoinLink"]).StringValue;
			// lobbyOfferPreviewTimer is a double, unlike the int show timers above.
			result.lobbyOfferPreviewTimer = ElmenexHelpers.GetContainer(model["lobbyOfferPreviewTimer"]).DoubleValue;
			result.chestCustomization = ElmenexHelpers.GetContainer(model["chestCustomization"]).IntValue;
			
			// Same clear-or-create step for an int list.
			if(result.chestCustomizationList != null)
			{
				result.chestCustomizationList.Clear();
			}
			else
			{
				result.chestCustomizationList = new List<int>();
			}
			
			if (model["chestCustomizationList"] != null)
			{
				for (var child = model["chestCustomizationList"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Unlike the string lists, each element is read as IntValue.
						result.chestCustomizationList.Add(item.Container.IntValue);
					}
				}
			}
						
			// These two picture strings are stored without a PublishAssetName call in this
			// overload.
			result.splashScreensLevelUp = ElmenexHelpers.GetContainer(model["splashScreensLevelUp"]).StringValue;
			result.freeChestLobbyPicture = ElmenexHelpers.GetContainer(model["freeChestLobbyPicture"]).StringValue;
			
			// Same clear-or-create step for buffLobbyList.
			if(result.buffLobbyList != null)
			{
				result.buffLobbyList.Clear();
			}
			else
			{
				result.buffLobbyList = new Dictionary<int, int>();
			}
			
			if (model["buffLobbyList"] != null)
			{
				for (var child = model["buffLobbyList"].Childs; child != null; child = child.Next)
				{
					var item = child.model;
					if (item != null && !ElmenexHelpers.IsEmptyOrDefault(item))
					{
						// Int keys are parsed from each child's Key with the same last-wins
						// indexer as the other dictionaries.
						result.buffLobbyList[int.Parse(item.Key)] = item.Container.IntValue;
		
					}
				}
			}
			
			// clanListRequestMinInterval is kept as a double.
			result.clanListRequestMinInterval = ElmenexHelpers.GetContainer(model["clanListRequestMinInterval"]).DoubleValue;
			result.eventResetDailyQuests = ElmenexHelpers.GetContainer(model["eventResetDailyQuests"]).IntValue;
			result.eventResetLineWins = ElmenexHelpers.GetContainer(model["eventResetLineWins"]).IntValue;
			result.recentGamesLimit = ElmenexHelpers.GetContainer(model["recentGamesLimit"]).IntValue;
			result.fbAppUri = ElmenexHelpers.GetContainer(model["fbAppUri"]).StringValue;
			result.fbInvitePic = ElmenexHelpers.GetContainer(model["fbInvitePic"]).StringValue;
			result.promotionInAppEnabled = ElmenexHelpers.GetContainer(model["promotionInAppEnabled"]).BoolValue;
			result.spinnerGlobalMessageCd = ElmenexHelpers.GetContainer(model["spinnerGlobalMessageCd"]).IntValue;
			// allowResultCloseTimeout is the last field read here and is narrowed to float.
			result.allowResultCloseTimeout = (float) ElmenexHelpers.GetContainer(model["allowResultCloseTimeout"]).DoubleValue;

			// OnDeserialize runs only after every field above is assigned, so whatever it derives
			// sees the complete new state; called earlier, it would read values left from the
			// previous load. If anything above throws, it is not called.
			result.OnDeserialize();
		}

		/// <summary>
		/// TreeNode counterpart of the first Deserialize, with the same new-object-then-fill flow;
		/// the reading is done by the overload below.
		/// </summary>
		public override object Deserialize(PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
		{
			var obj = new Settings();
			UpdateInternal(obj, model);
			return obj;
		}

		/// <summary>
		/// Same casting rules as the other Update: a non-Settings obj throws on the cast, and a
		/// null one fails on the first assignment.
		/// </summary>
		public override void Update(object obj, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
		{
			var valueObject = (Settings)obj;
			UpdateInternal(valueObject, model);
		}

		/// <summary>
		/// Reads fields with ElmenexHelpers Extract helpers that take the key name directly,
		/// passing 0, 0.0f or false as an extra argument for numeric and flag fields and nothing
		/// extra for strings. Unlike the LuasrvModel overload, it also parses condition sub-nodes,
		/// publishes asset names, and accepts each collection as either an array-shaped or an
		/// object-shaped node.
		/// </summary>
		private void UpdateInternal(Settings result, PrideRen.StreamSerialization.TreeNodeContainer.TreeNode model)
		{
			// Integer fields are extracted by key with 0 as the extra argument.
			result.id = ElmenexHelpers.ExtractInt(model, "id", 0);
			result.projectTitle = ElmenexHelpers.ExtractString(model, "projectTitle");
			result.dummyText = ElmenexHelpers.ExtractString(model, "dummyText");
			result.offlineDelay = ElmenexHelpers.ExtractInt(model, "offlineDelay", 0);
			result.dailyQuestLimit = ElmenexHelpers.ExtractInt(model, "dailyQuestLimit", 0);
			result.mailFrom = ElmenexHelpers.ExtractString(model, "mailFrom");
			result.mailFromTitle = ElmenexHelpers.ExtractString(model, "mailFromTitle");
			result.matchmakerQueueId = ElmenexHelpers.ExtractString(model, "matchmakerQueueId");
			// The 0.0f literal is a float, but timeBetweenPing is stored as the returned double
			// without a cast.
			result.timeBetweenPing = ElmenexHelpers.ExtractDouble(model, "timeBetweenPing", 0.0f);
			result.overDamage = ElmenexHelpers.ExtractInt(model, "overDamage", 0);
			result.maxAchieves = ElmenexHelpers.ExtractInt(model, "maxAchieves", 0);
			// The queueCondition sub-node, fetched with null as ExtractNode's last argument, is
			// given to the instance from GoBJsTree.Get(). The parsed result replaces the field on
			// each call, so an Update rebuilds the tree rather than merging into it.
			result.queueCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"queueCondition", null));
			result.clientVersion = ElmenexHelpers.ExtractString(model, "clientVersion");
			result.clientAppUrl = ElmenexHelpers.ExtractString(model, "clientAppUrl");
			result.defaultAvatar = ElmenexHelpers.ExtractInt(model, "defaultAvatar", 0);
			result.userFightMember = ElmenexHelpers.ExtractInt(model, "userFightMember", 0);
			result.dailyTaskLimit = ElmenexHelpers.ExtractInt(model, "dailyTaskLimit", 0);
			result.timeLatency = ElmenexHelpers.ExtractDouble(model, "timeLatency", 0.0f);
			// Same sub-node parse as queueCondition, for rankScore.
			result.rankScore = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"rankScore", null));
			result.presetsMaxLimit = ElmenexHelpers.ExtractInt(model, "presetsMaxLimit", 0);
			// Same sub-node parse again, for presetShowingCondition.
			result.presetShowingCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"presetShowingCondition", null));
			// Same clear-or-create step as in the other overload, so a repeated Update never
			// accumulates old splash entries.
			if(result.splashScreens != null)
			{
				result.splashScreens.Clear();
			}
			else
			{
				result.splashScreens = new List<string>();
			}
			// The node may be array-shaped or object-shaped. ListValue is checked first, and
			// DictionaryValue is read only when ListValue is null.
			var splashScreensNode = ElmenexHelpers.ExtractNode(model, "splashScreens", null);
			//находим ноду
			if(splashScreensNode != null)
			{
				var list = splashScreensNode.ListValue;
				//смотрим если массив то список будет лежать в списочке :)
				if(list!= null)
				{
					//структура списка проста - индекс-значение
					for(int i = 0; i < list.Count; i++)
					{
						// Array elements keep their index order, and no element is filtered out,
						// so three elements always give three entries.
						result.splashScreens.Add(list[i].StringValue);
					}
				}
				//либо словарь
				else
				{
					var dict = splashScreensNode.DictionaryValue;
					//str -> value
					foreach(var sval in dict)
					{
						// For the object shape only the values are kept and the keys are dropped;
						// their order follows the dictionary's enumeration order.
						result.splashScreens.Add(sval.Value.StringValue);
					}
				}
			}
			if(result.splashScreensRs != null)
			{
				result.splashScreensRs.Clear();
			}
			else
			{
				result.splashScreensRs = new List<string>();
			}
			// Same two-shape handling as splashScreens, into splashScreensRs.
			var splashScreensRsNode = ElmenexHelpers.ExtractNode(model, "splashScreensRs", null);
			//находим ноду
			if(splashScreensRsNode != null)
			{
				var list = splashScreensRsNode.ListValue;
				//смотрим если массив то список будет лежать в списочке :)
				if(list!= null)
				{
					//структура списка проста - индекс-значение
					for(int i = 0; i < list.Count; i++)
					{
						result.splashScreensRs.Add(list[i].StringValue);
					}
				}
				//либо словарь
				else
				{
					var dict = splashScreensRsNode.DictionaryValue;
					//str -> value
					foreach(var sval in dict)
					{
						result.splashScreensRs.Add(sval.Value.StringValue);
					}
				}
			}
			// Scalar extraction resumes; bool fields pass false as their extra argument.
			result.defaultQuality = ElmenexHelpers.ExtractInt(model, "defaultQuality", 0);
			result.onlyForwardRun = ElmenexHelpers.ExtractBool(model, "onlyForwardRun", false);
			result.inGIPlayFriendAvatar = ElmenexHelpers.ExtractInt(model, "inGIPlayFriendAvatar", 0);
			result.offlineFriendAvatar = ElmenexHelpers.ExtractInt(model, "offlineFriendAvatar", 0);
			result.userProfileUrl = ElmenexHelpers.ExtractString(model, "userProfileUrl");
			result.clanProfileUrl = ElmenexHelpers.ExtractString(model, "clanProfileUrl");
			// As in the other overload, these doubles are cast to float and rounded to the nearest
			// float value.
			result.damageDirStart = (float) ElmenexHelpers.ExtractDouble(model, "damageDirStart", 0.0f);
			result.damageDirMiddle = (float) ElmenexHelpers.ExtractDouble(model, "damageDirMiddle", 0.0f);
			result.damageDirEnd = (float) ElmenexHelpers.ExtractDouble(model, "damageDirEnd", 0.0f);
			result.autoHorizonSpeed = (float) ElmenexHelpers.ExtractDouble(model, "autoHorizonSpeed", 0.0f);
			result.autoHorizonTimer = (float) ElmenexHelpers.ExtractDouble(model, "autoHorizonTimer", 0.0f);
			result.autoHorizonMinAngle = (float) ElmenexHelpers.ExtractDouble(model, "autoHorizonMinAngle", 0.0f);
			result.autoAimFov = (float) ElmenexHelpers.ExtractDouble(model, "autoAimFov", 0.0f);
			result.autoAimFovTimer = (float) ElmenexHelpers.ExtractDouble(model, "autoAimFovTimer", 0.0f);
			result.lazyHpDelay = (float) ElmenexHelpers.ExtractDouble(model, "lazyHpDelay", 0.0f);
			result.lazyHpSpeed = (float) ElmenexHelpers.ExtractDouble(model, "lazyHpSpeed", 0.0f);
			result.sendCheaterReportOnce = ElmenexHelpers.ExtractBool(model, "sendCheaterReportOnce", false);
			result.toolbarHintTimeout = (float) ElmenexHelpers.ExtractDouble(model, "toolbarHintTimeout", 0.0f);
			// Same clear-or-create step for the int-to-int dictionary.
			if(result.expChargeItems != null)
			{
				result.expChargeItems.Clear();
			}
			else
			{
				result.expChargeItems = new Dictionary<int, int>();
			}
			// For dictionary fields the check order is reversed: DictionaryValue first, and
			// ListValue only when it is null.
			var expChargeItemsNode = ElmenexHelpers.ExtractNode(model, "expChargeItems", null);
			//находим ноду
			if(expChargeItemsNode != null)
			{
				var dict = expChargeItemsNode.DictionaryValue;
				if(dict != null)
				{
					//str -> value
					foreach(var sval in dict)
					{
						// Object keys are parsed as ints and inserted with Add. Two keys that
						// parse to the same number, such as "1" and "01", throw ArgumentException,
						// unlike the overwriting indexer in the LuasrvModel path. A non-numeric
						// key throws FormatException. The dictionary was just cleared, so old
						// entries cannot collide.
						result.expChargeItems.Add(int.Parse(sval.Key), sval.Value.IntValue);
					}
				}
				else
				{
					var list = expChargeItemsNode.ListValue;
					for(int i = 0; i < list.Count; i++)
					{
						// For an array-shaped node the element index becomes the key; for example,
						// [50, 80] produces {0: 50, 1: 80}.
						result.expChargeItems.Add(i, list[i].IntValue);
					}
				}
			}
			if(result.specialSplashes != null)
			{
				result.specialSplashes.Clear();
			}
			else
			{
				result.specialSplashes = new Dictionary<int, string>();
			}
			// Same two-shape dictionary handling, with string values.
			var specialSplashesNode = ElmenexHelpers.ExtractNode(model, "specialSplashes", null);
			//находим ноду
			if(specialSplashesNode != null)
			{
				var dict = specialSplashesNode.DictionaryValue;
				if(dict != null)
				{
					//str -> value
					foreach(var sval in dict)
					{
						result.specialSplashes.Add(int.Parse(sval.Key), sval.Value.StringValue);
					}
				}
				else
				{
					var list = specialSplashesNode.ListValue;
					for(int i = 0; i < list.Count; i++)
					{
						// Array elements are keyed by position, so the first string lands under
						// key 0.
						result.specialSplashes.Add(i, list[i].StringValue);
					}
				}
			}
			// A run of int scalars matching the LuasrvModel overload's order.
			result.tutorShowSplashCount = ElmenexHelpers.ExtractInt(model, "tutorShowSplashCount", 0);
			result.qualityStatRate = ElmenexHelpers.ExtractInt(model, "qualityStatRate", 0);
			result.dailyQuestsLimit = ElmenexHelpers.ExtractInt(model, "dailyQuestsLimit", 0);
			result.dailyQuestsEvent = ElmenexHelpers.ExtractInt(model, "dailyQuestsEvent", 0);
			result.dailyQuestsBuff = ElmenexHelpers.ExtractInt(model, "dailyQuestsBuff", 0);
			result.rollNotificationBuff = ElmenexHelpers.ExtractInt(model, "rollNotificationBuff", 0);
			result.bankDiscountBuff = ElmenexHelpers.ExtractInt(model, "bankDiscountBuff", 0);
			result.localDailyNotification = ElmenexHelpers.ExtractInt(model, "localDailyNotification", 0);
			result.localRollNotification = ElmenexHelpers.ExtractInt(model, "localRollNotification", 0);
			result.localDailyChestNotification = ElmenexHelpers.ExtractInt(model, "localDailyChestNotification", 0);
			if(result.changeNickCost != null)
			{
				result.changeNickCost.Clear();
			}
			else
			{
				result.changeNickCost = new Dictionary<int, int>();
			}
			// Same two-shape dictionary handling for changeNickCost.
			var changeNickCostNode = ElmenexHelpers.ExtractNode(model, "changeNickCost", null);
			//находим ноду
			if(changeNickCostNode != null)
			{
				var dict = changeNickCostNode.DictionaryValue;
				if(dict != null)
				{
					//str -> value
					foreach(var sval in dict)
					{
						result.changeNickCost.Add(int.Parse(sval.Key), sval.Value.IntValue);
					}
				}
				else
				{
					var list = changeNickCostNode.ListValue;
					for(int i = 0; i < list.Count; i++)
					{
						// With the array shape, the cost at index i is stored under key i.
						result.changeNickCost.Add(i, list[i].IntValue);
					}
				}
			}
			// Nickname limits and the regex string are read independently, with no cross-check.
			result.freeNickChangesCnt = ElmenexHelpers.ExtractInt(model, "freeNickChangesCnt", 0);
			result.minNickLength = ElmenexHelpers.ExtractInt(model, "minNickLength", 0);
			result.maxNickLength = ElmenexHelpers.ExtractInt(model, "maxNickLength", 0);
			result.validateNickRe = ElmenexHelpers.ExtractString(model, "validateNickRe");
			result.showLobbyAdverts = ElmenexHelpers.ExtractBool(model, "showLobbyAdverts", false);
			result.enableVK = ElmenexHelpers.ExtractBool(model, "enableVK", false);
			if(result.vkLangs != null)
			{
				result.vkLangs.Clear();
			}
			else
			{
				result.vkLangs = new List<string>();
			}
			// Same list-first, dictionary-fallback handling as splashScreens.
			var vkLangsNode = ElmenexHelpers.ExtractNode(model, "vkLangs", null);
			//находим ноду
			if(vkLangsNode != null)
			{
				var list = vkLangsNode.ListValue;
				//смотрим если массив то список будет лежать в списочке :)
				if(list!= null)
				{
					//структура списка проста - индекс-значение
					for(int i = 0; i < list.Count; i++)
					{
						result.vkLangs.Add(list[i].StringValue);
					}
				}
				//либо словарь
				else
				{
					var dict = vkLangsNode.DictionaryValue;
					//str -> value
					foreach(var sval in dict)
					{
						result.vkLangs.Add(sval.Value.StringValue);
					}
				}
			}
			// Group ids and URLs are read in pairs, as in the other overload.
			result.vkPlatformGroupId = ElmenexHelpers.ExtractInt(model, "vkPlatformGroupId", 0);
			result.vkPlatformGroupUrl = ElmenexHelpers.ExtractString(model, "vkPlatformGroupUrl");
			result.vkGameGroupId = ElmenexHelpers.ExtractInt(model, "vkGameGroupId", 0);
			result.vkGameGroupUrl = ElmenexHelpers.ExtractString(model, "vkGameGroupUrl");
			result.vkGobGroupPictureUrl = ElmenexHelpers.ExtractString(model, "vkGobGroupPictureUrl");
			// Each picture string is passed to the inherited PublishAssetName right after it is
			// stored. This happens on every Deserialize and Update, even when the value has not
			// changed.
			PublishAssetName(result.vkGobGroupPictureUrl);
			result.vkPlatformGroupPictureUrl = ElmenexHelpers.ExtractString(model, "vkPlatformGroupPictureUrl");
			PublishAssetName(result.vkPlatformGroupPictureUrl);
			result.vkFriendsPictureUrl = ElmenexHelpers.ExtractString(model, "vkFriendsPictureUrl");
			PublishAssetName(result.vkFriendsPictureUrl);
			// Lobby and customization flags and the AR scene asset name follow; the asset name
			// string is not published here.
			result.enableFB = ElmenexHelpers.ExtractBool(model, "enableFB", false);
			result.enableBuffInLobby = ElmenexHelpers.ExtractBool(model, "enableBuffInLobby", false);
			result.enableARModeInLobby = ElmenexHelpers.ExtractBool(model, "enableARModeInLobby", false);
			result.lobbyArSceneAssetName = ElmenexHelpers.ExtractString(model, "lobbyArSceneAssetName");
			result.showCustomizationDoubleWindow = ElmenexHelpers.ExtractBool(model, "showCustomizationDoubleWindow", false);
			if(result.fbLangs != null)
			{
				result.fbLangs.Clear();
			}
			else
			{
				result.fbLangs = new List<string>();
			}
			// Same list-first, dictionary-fallback handling for fbLangs.
			var fbLangsNode = ElmenexHelpers.ExtractNode(model, "fbLangs", null);
			//находим ноду
			if(fbLangsNode != null)
			{
				var list = fbLangsNode.ListValue;
				//смотрим если массив то список будет лежать в списочке :)
				if(list!= null)
				{
					//структура списка проста - индекс-значение
					for(int i = 0; i < list.Count; i++)
					{
						result.fbLangs.Add(list[i].StringValue);
					}
				}
				//либо словарь
				else
				{
					var dict = fbLangsNode.DictionaryValue;
					//str -> value
					foreach(var sval in dict)
					{
						result.fbLangs.Add(sval.Value.StringValue);
					}
				}
			}
			// Int scalars for frame, booster and banner settings.
			result.frameLimit = ElmenexHelpers.ExtractInt(model, "frameLimit", 0);
			result.showUsersLevels = ElmenexHelpers.ExtractBool(model, "showUsersLevels", false);
			result.moneyBooster = ElmenexHelpers.ExtractInt(model, "moneyBooster", 0);
			result.afterBattleVideoRewardBooster = ElmenexHelpers.ExtractInt(model, "afterBattleVideoRewardBooster", 0);
			result.gpgsTrySignInCount = ElmenexHelpers.ExtractInt(model, "gpgsTrySignInCount", 0);
			result.lobbyBannerFlipTime = ElmenexHelpers.ExtractInt(model, "lobbyBannerFlipTime", 0);
			result.boosterPayPosition = ElmenexHelpers.ExtractInt(model, "boosterPayPosition", 0);
			result.connectionRetryTimeWarning = (float) ElmenexHelpers.ExtractDouble(model, "connectionRetryTimeWarning", 0.0f);
			// The teamFightCondition sub-node is parsed the same way as queueCondition and
			// replaced on each call.
			result.teamFightCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"teamFightCondition", null));
			result.nearbyFightDisable = ElmenexHelpers.ExtractBool(model, "nearbyFightDisable", false);
			// The video ad strings are extracted as plain strings.
			result.dailyChestVideoAd = ElmenexHelpers.ExtractString(model, "dailyChestVideoAd");
			result.questUnlockVideoAd = ElmenexHelpers.ExtractString(model, "questUnlockVideoAd");
			result.afterBattleWatchVideoAd = ElmenexHelpers.ExtractString(model, "afterBattleWatchVideoAd");
			result.noRewardVideoAd = ElmenexHelpers.ExtractString(model, "noRewardVideoAd");
			result.questProgressVideoAd = ElmenexHelpers.ExtractString(model, "questProgressVideoAd");
			result.questActivityVideoAd = ElmenexHelpers.ExtractString(model, "questActivityVideoAd");
			result.questChallengeVideoAd = ElmenexHelpers.ExtractString(model, "questChallengeVideoAd");
			result.crateCustomizeRewardVideo = ElmenexHelpers.ExtractString(model, "crateCustomizeRewardVideo");
			// rewardVideoRequestWaitTime is stored as a double with no float cast.
			result.rewardVideoRequestWaitTime = ElmenexHelpers.ExtractDouble(model, "rewardVideoRequestWaitTime", 0.0f);
			result.canDisableQuestsPopup = ElmenexHelpers.ExtractBool(model, "canDisableQuestsPopup", false);
			result.vkGroupQuest = ElmenexHelpers.ExtractInt(model, "vkGroupQuest", 0);
			result.use3dTouch = ElmenexHelpers.ExtractBool(model, "use3dTouch", false);
			result.firstPaymentPositionPriority = ElmenexHelpers.ExtractBool(model, "firstPaymentPositionPriority", false);
			result.firstStoreItemInStoreId = ElmenexHelpers.ExtractInt(model, "firstStoreItemInStoreId", 0);
			result.firstPaymentPositionInStoreId = ElmenexHelpers.ExtractInt(model, "firstPaymentPositionInStoreId", 0);
			result.achievementsIcon = ElmenexHelpers.ExtractString(model, "achievementsIcon");
			result.orderDailyChestInStore = ElmenexHelpers.ExtractInt(model, "orderDailyChestInStore", 0);
			// buttonFightAnimationTimeOut stays a double.
			result.buttonFightAnimationTimeOut = ElmenexHelpers.ExtractDouble(model, "buttonFightAnimationTimeOut", 0.0f);
			result.questsLobbyShowTimer = ElmenexHelpers.ExtractInt(model, "questsLobbyShowTimer", 0);
			result.offersLobbyShowTimer = ElmenexHelpers.ExtractInt(model, "offersLobbyShowTimer", 0);
			result.crossPromoLobbyShowTimer = ElmenexHelpers.ExtractInt(model, "crossPromoLobbyShowTimer", 0);
			result.mapModePlaysTillAskForRate = ElmenexHelpers.ExtractInt(model, "mapModePlaysTillAskForRate", 0);
			result.minMapModeRateTime = ElmenexHelpers.ExtractDouble(model, "minMapModeRateTime", 0.0f);
			result.pushNotifRequestTitle = ElmenexHelpers.ExtractString(model, "pushNotifRequestTitle");
			result.pushNotifRequestDescription = ElmenexHelpers.ExtractString(model, "pushNotifRequestDescription");
			result.pushNotifRequestPictureUrl = ElmenexHelpers.ExtractString(model, "pushNotifRequestPictureUrl");
			result.videoHubJoinLink = ElmenexHelpers.ExtractString(model, "videoHubJoinLink");
			result.lobbyOfferPreviewTimer = ElmenexHelpers.ExtractDouble(model, "lobbyOfferPreviewTimer", 0.0f);
			result.chestCustomization = ElmenexHelpers.ExtractInt(model, "chestCustomization", 0);
			// Same clear-or-create step for the int list.
			if(result.chestCustomizationList != null)
			{
				result.chestCustomizationList.Clear();
			}
			else
			{
				result.chestCustomizationList = new List<int>();
			}
			// Same list-first, dictionary-fallback handling as the string lists, but each element
			// is read as IntValue.
			var chestCustomizationListNode = ElmenexHelpers.ExtractNode(model, "chestCustomizationList", null);
			//находим ноду
			if(chestCustomizationListNode != null)
			{
				var list = chestCustomizationListNode.ListValue;
				//смотрим если массив то список будет лежать в списочке :)
				if(list!= null)
				{
					//структура списка проста - индекс-значение
					for(int i = 0; i < list.Count; i++)
					{
						// Array elements are appended as ints in index order.
						result.chestCustomizationList.Add(list[i].IntValue);
					}
				}
				//либо словарь
				else
				{
					var dict = chestCustomizationListNode.DictionaryValue;
					//str -> value
					foreach(var sval in dict)
					{
						// With the object shape, the keys are dropped and only the int values are
						// appended.
						result.chestCustomizationList.Add(sval.Value.IntValue);
					}
				}
			}
			// The showPushNotifRequestCondition sub-node is parsed into a fresh tree on each call,
			// like the other conditions.
			result.showPushNotifRequestCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"showPushNotifRequestCondition", null));
			result.splashScreensLevelUp = ElmenexHelpers.ExtractString(model, "splashScreensLevelUp");
			// Both level-up and free-chest picture strings are published right after they are
			// stored, as with the group pictures.
			PublishAssetName(result.splashScreensLevelUp);
			result.freeChestLobbyPicture = ElmenexHelpers.ExtractString(model, "freeChestLobbyPicture");
			PublishAssetName(result.freeChestLobbyPicture);
			if(result.buffLobbyList != null)
			{
				result.buffLobbyList.Clear();
			}
			else
			{
				result.buffLobbyList = new Dictionary<int, int>();
			}
			// Same dictionary-first handling as expChargeItems for buffLobbyList.
			var buffLobbyListNode = ElmenexHelpers.ExtractNode(model, "buffLobbyList", null);
			//находим ноду
			if(buffLobbyListNode != null)
			{
				var dict = buffLobbyListNode.DictionaryValue;
				if(dict != null)
				{
					//str -> value
					foreach(var sval in dict)
					{
						// The same Add semantics apply: a repeated parsed key throws
						// ArgumentException.
						result.buffLobbyList.Add(int.Parse(sval.Key), sval.Value.IntValue);
					}
				}
				else
				{
					var list = buffLobbyListNode.ListValue;
					for(int i = 0; i < list.Count; i++)
					{
						// An array-shaped node is keyed by element index.
						result.buffLobbyList.Add(i, list[i].IntValue);
					}
				}
			}
			// clanListRequestMinInterval stays a double.
			result.clanListRequestMinInterval = ElmenexHelpers.ExtractDouble(model, "clanListRequestMinInterval", 0.0f);
			result.eventResetDailyQuests = ElmenexHelpers.ExtractInt(model, "eventResetDailyQuests", 0);
			result.eventResetLineWins = ElmenexHelpers.ExtractInt(model, "eventResetLineWins", 0);
			result.recentGamesLimit = ElmenexHelpers.ExtractInt(model, "recentGamesLimit", 0);
			result.fbAppUri = ElmenexHelpers.ExtractString(model, "fbAppUri");
			result.fbInvitePic = ElmenexHelpers.ExtractString(model, "fbInvitePic");
			result.promotionInAppEnabled = ElmenexHelpers.ExtractBool(model, "promotionInAppEnabled", false);
			// spinnerGlobalMessageCd is the last int scalar before the condition trees.
			result.spinnerGlobalMessageCd = ElmenexHelpers.ExtractInt(model, "spinnerGlobalMessageCd", 0);
			// The three enabled-condition sub-nodes are each parsed into a new tree through the
			// shared GoBJsTree instance, replacing the previous value.
			result.facebookEnabledCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"facebookEnabledCondition", null));
			result.vkontakteEnabledCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"vkontakteEnabledCondition", null));
			result.videohubEnabledCondition = GoBJsTree.Get().ParseAsBlindTree(ElmenexHelpers.ExtractNode(model,"videohubEnabledCondition", null));
			// allowResultCloseTimeout is narrowed from double to float, matching the other
			// overload.
			result.allowResultCloseTimeout = (float) ElmenexHelpers.ExtractDouble(model, "allowResultCloseTimeout", 0.0f);

			// As in the LuasrvModel overload, OnDeserialize comes last, after every condition tree
			// and collection has been rebuilt.
			result.OnDeserialize();
		}
	}
}
