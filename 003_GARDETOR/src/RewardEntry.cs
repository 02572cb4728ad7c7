/*
 * Builds the list of chest rewards to show, with the prefab that displays them, from either a
 * fight reward or an instant roll's chunks. From a fight reward it adds refunded items first, then
 * gained items not offset by a refund's destroy cost, then prolonged items. Money items are sorted
 * last.
 */
using System;
using System.Collections.Generic;

using Interlace.Amf;

public sealed class RewardEntry {
	public readonly string PrefabName;
	public readonly List<ChestRewardVO> Rewards = new List<ChestRewardVO>();

	public RewardEntry(FightStatReward chestReward, string prefabName) {
		PrefabName = prefabName;

		// Sums, per item, the destroy cost of every refunded item; the gained-items pass then uses
		// up these amounts.
		var itemRefunded = new Dictionary<Items, int>();

		foreach (var entry in chestReward.refunds) {
			var chestRewardVO = new ChestRewardVO(entry.Key, entry.Value, ChestRewardVO.Types.ItemRefunded);
			//- Add model to list
			Rewards.Add(chestRewardVO);

			//- Save cost of refunded item to next loop
			foreach (var costEntry in chestRewardVO.Item.DestroyCost) {
				if (!itemRefunded.ContainsKey(costEntry.Key)) {
					itemRefunded[costEntry.Key] = costEntry.Value;
				}
				else {
					itemRefunded[costEntry.Key] += costEntry.Value;
				}
			}
		}

		foreach (var entry in chestReward.items) {
			var chestRewardVO = new ChestRewardVO(entry.Key, entry.Value, ChestRewardVO.Types.ItemGained);

			//- This item should be refunded instead of gaining
			if (itemRefunded.ContainsKey(chestRewardVO.Item) && itemRefunded[chestRewardVO.Item] > 0) {
				itemRefunded[chestRewardVO.Item] -= chestRewardVO.Value;
				continue;
			}

			//- Add model to list
			Rewards.Add(chestRewardVO);
		}

		foreach (var entry in chestReward.prolongationItems) {
			var chestRewardVO = new ChestRewardVO(entry.Key, entry.Value, ChestRewardVO.Types.ItemProlonged);

			//- Add model to list
			Rewards.Add(chestRewardVO);
		}

		Rewards.Sort(
			delegate(ChestRewardVO x, ChestRewardVO y) {
				if (x.Item != null && x.Item.isMoney()) {
					return y.Item != null && y.Item.isMoney() ? 0 : 1;
				} else if (y.Item != null && y.Item.isMoney()) {
					return -1;
				} else {
					// Non-money entries are ordered by Type; List.Sort is not stable, so equal
					// entries may change order.
					int retval = x.Type.CompareTo(y.Type);
					if (retval != 0) {
						return retval;
					} else {
						return 0;
					}
				}
			}
		);
	}

	public RewardEntry(List<ChestRewardVO> rewards, string prefabName) {
		PrefabName = prefabName;
		Rewards.AddRange(rewards);
	}

	public bool IsShown {
		get;
		set;
	}

	#region Static methods

	public static RewardEntry FromInstantRoll(AmfArray data) {
		var items = new List<ChestRewardVO>();
		var prefabName = (string)null;

		// The prefab comes from the roll group named by groupId. Without a prefab, or without any
		// item, the data is logged as an error and null is returned.
		var groupId = (int)(data["groupId"] ?? 0);
		var rollGroup = ContentMap.Get.rollGroups.GetObjectByKey(groupId);

		if (rollGroup != null) {
			prefabName = rollGroup.chestPrefab;
		}

		var chunks = data["chunks"] as AmfArray;
		var chunksCount = chunks != null ? chunks.DenseElements.Count : 0;

		if (chunksCount > 0) {
			for (int ch = 0, chs = chunksCount; ch < chs; ch++) {
				var chunk = chunks[ch] as AmfArray;

				if (chunk != null) {
					var chunkItems = chunk["items"] as AmfArray;

					if (chunkItems != null && chunkItems.AssociativeElements.Count > 0) {
						//- Yes, we can get duplicates (we don't want to merge it yet, stop it!)
						foreach (var entry in chunkItems.AssociativeElements) {
							var key = Convert.ToInt32(entry.Key);
							var value = (int)entry.Value;

							var chestRewardVO = new ChestRewardVO(key, value, ChestRewardVO.Types.ItemGained);

							items.Add(chestRewardVO);
						}
					}
				}
			}
		}

		if (!string.IsNullOrEmpty(prefabName) && items.Count > 0) {
			return new RewardEntry(items, prefabName);
		}
		else {
			Logger.AddRecord("Malformed InstantRoll, can't create RewardEntry", data, LoggerLevel.ERROR);

			return null;
		}
	}

	#endregion
}
