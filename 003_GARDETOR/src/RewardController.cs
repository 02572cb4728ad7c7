using System;
using System.Collections.Generic;

using PrideRen.Data.Commands;
using PrideRen.EventModel;
using evbenia.UI;

using Interlace.Amf;

using UnityEngine;

/// <summary>
/// Tracks chest items the user owns and opens them one at a time while the lobby window is present.
/// </summary>
public sealed class RewardController {
	private bool _didShowLobby;
	private double _nextNetworking;
	private List<ChestEntry> _chests = new List<ChestEntry>();

	//+ Constructor
	private RewardController () {
		// Subscriptions live for the whole process, because the instance is created once and never
		// released.
		GlobalEvents.GetEvent<UserInfoLoadedEvent>().Subscribe(OnUserInfoLoadedEvent);
		GlobalEvents.GetEvent<UserItemDataChangedEvent>().Subscribe(OnUserItemDataChangedEvent);
		GlobalEvents.GetEvent<ShowedLobbyEvent>().Subscribe(OnShowedLobbyEvent);
		GlobalEvents.GetEvent<ChatMessageEvent>().Subscribe(OnChatMessageEvent);
	}

	//= Singleton start method
	public static RewardController Get {
		get {
			if (_instance == null) {
				_instance = new RewardController();
			}
			return _instance;
		}
	}
	//= Class instance
	private static RewardController _instance = null;

	/// <summary>
	/// Empty on purpose; calling it only forces the singleton and its event subscriptions into
	/// existence.
	/// </summary>
	public void Init() {}
	//- Singleton end method

	// «Events»
	//——————————————————————————————————————————————————————————————————————————————————————————————
	private void OnShowedLobbyEvent() {
		_didShowLobby = true;
		TryShowChests();
	}

	private void OnChatMessageEvent(ChatMessageEventArgs args) {
		AddReward(args.ChatMessage);
	}

	private void OnUserInfoLoadedEvent() {
		// A fresh user info load rebuilds the chest list from storage and clears the lobby flag
		// until the next lobby show; a use sent before it is not waited for.
		Reset();
	}

	private void OnUserItemDataChangedEvent(UserItemDataChangedEvent.Args args) {
		var item = args.UserItem.Item;

		if (item == null) {
			return;
		}

		if (item.IsChest) {
			var itemKey = args.UserItem.id;

			// Added chests only trigger opening after the lobby has been shown; before that they
			// wait in the list.
			switch (args.EventType) {
			case UserItemDataChangedEvent.Types.Added:
				//- Register chest
				_chests.Add(new ChestEntry(itemKey, args.UserItem.GetCount()));

				//- Try to show
				if (_didShowLobby) {
					TryShowChests();
				}

				break;
			case UserItemDataChangedEvent.Types.Changed:
				//- Try to find enty and update it
				var entry = _chests.Find(chest => chest.ItemKey == itemKey);

				if (entry != null) {
					// Only updates a chest already tracked; a change for an unknown key is
					// ignored.
					entry.Count = args.UserItem.GetCount();
				}

				break;
			case UserItemDataChangedEvent.Types.Removed:
				//- Remove previous record
				_chests.RemoveAll(chest => chest.ItemKey == itemKey);

				break;
			}
		}
	}

	//——————————————————————————————————————————————————————————————————————————————————————————————

	public void Reset() {
		_didShowLobby = false;
		_nextNetworking = 0;
		_chests.Clear();

		var userItems = UserItemsStorage.Get.GetObjects();

		for (int i = 0, j = userItems.Count; i < j; i++) {
			var userItem = userItems[i];
			var item = userItem.Item;

			if (item == null) {
				continue;
			}

			if (item.IsChest) {
				_chests.Add(new ChestEntry(userItem.id, userItem.GetCount()));
			}
		}
	}

	/// <summary>
	/// Opens the first tracked chest that still has a positive count and still exists in storage,
	/// then repeats from the callback until none remain.
	/// </summary>
	public void TryShowChests() {
		var timestamp = Utils.TimestampServer();

		//- Don't show auto use if all networking is not allowed yet or none can be shown or environment not created
		if (timestamp < _nextNetworking || _chests.Count == 0 || !WindowManager.Get.HasWindow(LobbyWindow.windowType)) {
			return;
		}

		var entry = (ChestEntry)null;
		var item = (UserItemData)null;

		//- Search for first item to use
		for (int i = 0, j = _chests.Count; i < j; i++) {
			entry = _chests[i];

			var storageItem = UserItemsStorage.Get.GetObjectByKey(entry.ItemKey);

			//- We allow only one purchase of 1 type chest
			if (storageItem != null && entry.Count > 0) {
				item = storageItem;
				break;
			}
		}

		// Only one use request is in flight at a time; the callback clears the block and moves on
		// to the next chest.
		if (item != null) {
			//- Server send only one answer per request, so try again not going to work if network is still in place
			_nextNetworking = timestamp + 5;

			//- Create callback and use chest
			var callback = (Action)(() => {
				//- Should be fine to disable blocking by request now
				_nextNetworking = 0;

				//- Remove processed item and recall showing
				entry.Count--;

				TryShowChests();
			});

			item.Use("bag", callback);
		}
		else {
			// No usable chest left, so the list is emptied; Reset or an Added event refills it.
			_chests.Clear();
		}
	}

	public void AddReward(ChatMessageVO chatMessageVO) {
		if (chatMessageVO.ChestReward != null && !string.IsNullOrEmpty(chatMessageVO.Decoration.prefab)) {
			var reward = new RewardEntry(chatMessageVO.ChestReward, chatMessageVO.Decoration.prefab);
			AddReward(reward);
		}
	}



	public void AddReward(RewardEntry rewardEntry) {
		// Rewards are dropped without showing anything when the lobby window is absent or the
		// entry is null.
		if (rewardEntry != null && WindowManager.Get.HasWindow(LobbyWindow.windowType)) {
			ChestRoyaleWindow.Show(rewardEntry);
		}
	}

	//——————————————————————————————————————————————————————————————————————————————————————————————
	//- ChestEntry
	private class ChestEntry {
		public string ItemKey;
		public int Count;

		public ChestEntry(string itemKey, int count) {
			ItemKey = itemKey;
			Count = count;
		}
	}
}
