/*
 * Tracks how many reward rolls have been used out of a total with a free share. It decides whether
 * the next roll may be taken and at what cost, then sends it through the roll command. A caller
 * first passes callbacks to Setup. Roll then checks a server-time lock, runs free rolls at once,
 * asks for confirmation before paid ones and offers a bank item when money is short. Success
 * raises the used count and clears the lock; failure clears it and reports the network-error
 * reason.
 */
using System;
using System.Collections.Generic;
using PrideRen;
using PrideRen.Data.Commands;
using evbenia.collections.generic;
using UnityEngine;
using Interlace.Amf;

public sealed class FightStatRoll {
	public readonly int rolls;
	public readonly int free;
	public readonly int rollGroupId;

	/// <summary>
	/// _usedRolls counts successful rolls; _nextRoll is a server time before which Roll does
	/// nothing, and 0 while no request is pending.
	/// </summary>
	private int _usedRolls;
	private double _nextRoll;

	private Action<int, List<Pair<MetaItem, int>>> _onSuccess;
	private Action<int, string> _onError;

	public const int ReasonNoMoney = 1;
	public const int ReasonNetworkError = 2;

	public FightStatRoll(AmfArray model) {
		rolls = (int)(model["rolls"] ?? 0);
		free = (int)(model["free"] ?? 0);
		rollGroupId = (int)(model["rollGroupId"] ?? 0);
	}

	#region Access: Service
	//——————————————————————————————————————————————————————————————————————————————————————————————
	public void Reset() {
		_usedRolls = 0;
	}

	/// <summary>
	/// Gives true to go ahead, false when nothing can be rolled or the cost is unknown, and the
	/// ReasonNoMoney code otherwise. Example: free 2, rolls 5, used 3 gives index 1, so the second
	/// openCost entry is compared with the money held of openMoneyType.
	/// </summary>
	private Result<int, bool> CanRoll {
		get {
			if (FreeRollsLeft > 0) {
				return true;
			}

			if (RollsLeft < 1) {
				return false;
			}

			var rollGroup = RollGroup;

			if (rollGroup != null) {
				var pay = UserMoneyController.Get.GetMoney(rollGroup.openMoneyType);

				var index = _usedRolls - free;

				//- Account for free rolls
				if (index > -1 && index < rollGroup.openCost.Count) {
					if (pay >= rollGroup.openCost[index]) {
						return true;
					}
					else {
						return ReasonNoMoney;
					}
				}
			}
		
			return false;
		}
	}
	//——————————————————————————————————————————————————————————————————————————————————————————————
	#endregion

	public RollGroups RollGroup {
		get { return ContentMap.Get.rollGroups.GetObjectByKey(rollGroupId); }
	}

	public int FreeRollsLeft {
		get { return Mathf.Max(0, free - _usedRolls); }
	}

	public int RollsLeft {
		get { return Mathf.Max(0, rolls - _usedRolls); }
	}

	/// <summary>
	/// Empty when there is no roll group or the index falls outside openCost, as while free rolls
	/// remain. Otherwise it shows the cost with the money text, in the error format when money is
	/// short.
	/// </summary>
	public string LiteralNextRollCost {
		get {
			var literal = (string)null;
			var rollGroup = RollGroup;

			if (rollGroup != null) {
				var moneyText = ContentMap.Get.moneyTypesStorage.GetObjectByKey(rollGroup.openMoneyType).TextLiteral;
				//- Account for free rolls
				var index = _usedRolls - free;

				if (index > -1 && index < rollGroup.openCost.Count) {
					var money = UserMoneyController.Get.GetMoney(rollGroup.openMoneyType);
					var nextCost = rollGroup.openCost[index];
					var isEnoughtMoney = money >= rollGroup.openCost[index];

					if (!string.IsNullOrEmpty(moneyText)) {
						literal = Lang.Format(!isEnoughtMoney ? "ui.price.error" : "ui.price.normal", moneyText, nextCost);
					}
					else {
						literal = nextCost.ToString();
					}
				}
			}

			return literal ?? string.Empty;
		}
	}

	// «Methods»
	//——————————————————————————————————————————————————————————————————————————————————————————————
	public void Setup(Action<int, List<Pair<MetaItem, int>>> onSuccess, Action<int, string> onError) {
		_onSuccess = onSuccess;
		_onError = onError;
	}

	public void Roll(int position) {
		var currentTime = Utils.TimestampServer();

		//- Cheater-free constrain
		if (currentTime <= _nextRoll || _onSuccess == null) {
			return;
		}

		//- Roll was processed but response is too late, we don't want to display new item in tile
		if (_nextRoll > 0 && currentTime > _nextRoll) {
			RollOnFailure(Lang.Text("ui.error.generic"));

			return;
		}

		var canRoll = CanRoll;

		if (canRoll.Ok.ValueOrDefault()) {
			var action = (Action)(() => {
				// The lock is set only when the request is really sent, so a declined confirmation
				// leaves rolling open.
				_nextRoll = currentTime + 10; //? We want to protect client from cases it has some network errors (const by design...)

				RollCmd.PrepareAndSend(position, RollOnSuccess, RollOnFailure);
			});

			//- Use confirmation for paid rolls, but not for free rolls
			if (FreeRollsLeft > 0) {
				action();
			}
			else {
				BasicInfoWindow.ShowOne(
					Lang.Text("window.rewards.cost.title"),
					Lang.Format("window.rewards.cost.text", LiteralNextRollCost),
					LiteralNextRollCost,
					action,
					true,
					true,
					null
				);
			}
		}
		else {
			var reason = canRoll.Err.ValueOrDefault();

			if (reason == ReasonNoMoney) {
				var doAction = (Action)(() => {
					MetaItem buyItem = null;
					var rollGroup = RollGroup;

					if (rollGroup != null) {
						//- Try set soft currency item
						if (LazyContent.Get.BankCashSoft.Count > 0 && rollGroup.openMoneyType == UserMoneyController.GameMoney) {
							buyItem = LazyContent.Get.BankCashSoft[0];
						}

						//- Try set real currency item
						if (LazyContent.Get.BankCashReal.Count > 0 && rollGroup.openMoneyType == UserMoneyController.RealMoney) {
							buyItem = LazyContent.Get.BankCashReal[0];
						}
					}

					if (buyItem != null) {
						ElmenexHelpers.SafeAction(() => {
							NTVBankThinInfoWindow.Show(buyItem);
						}, true);
					}
				});

				BasicInfoWindow.ShowOne(
					Lang.Text("window.rewards.cost.title"),
					Lang.Format("window.rewards.cost.text", LiteralNextRollCost),
					LiteralNextRollCost,
					doAction,
					true,
					true,
					null
				);
			}
		}
	}
	//——————————————————————————————————————————————————————————————————————————————————————————————

	private void RollOnSuccess(int position, List<Pair<MetaItem, int>> rollItems) {
		_nextRoll = 0;
		_usedRolls++;

		if (_onSuccess != null) {
			_onSuccess(position, rollItems);
		}
	}

	private void RollOnFailure(string error) {
		_nextRoll = 0;

		if (_onError != null) {
			_onError(ReasonNetworkError, error);
		}
	}
}
