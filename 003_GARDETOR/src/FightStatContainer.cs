/*
 * Parses a fight-result model into lookup tables and lists of teams, warriors and rewards, then
 * splits warriors into ally and enemy sides around the member whose id is memberId. All of this
 * happens in the constructor, in order: fight data, teams, warriors, rewards with the roll entry
 * kept apart, the side split, merged reward lists and sorting. Empty placeholders then fill any
 * missing self, ally or enemy. The getters read the map and mode from content storage by id and
 * derive the outcome from team and member winner flags.
 */
using System;
using System.Collections.Generic;

using evbenia.collections.generic;
using PrideRen;
using PrideRen.LuasrvMod;

using Interlace.Amf;

public sealed class FightStatContainer {
	public enum Outcomes {
		WIN,
		LOSE,
		DRAW
	}

	public int memberId;
	public int battleModeTypeCode;
	public int mapId;

	/// <summary>
	/// Dictionaries index by id or reward key, and the matching lists keep parse order; a repeated
	/// key replaces the dictionary entry, but both copies stay in the list.
	/// </summary>
	public readonly Dictionary<int, FightStatTeamData> TeamData = new Dictionary<int, FightStatTeamData>();
	public readonly Dictionary<int, FightStatData> MemberData = new Dictionary<int, FightStatData>();
	public readonly Dictionary<string, FightStatReward> RewardData = new Dictionary<string, FightStatReward>();

	public readonly List<FightStatData> Members = new List<FightStatData>();
	public readonly List<FightStatTeamData> Teams = new List<FightStatTeamData>();
	public readonly List<FightStatReward> Rewards = new List<FightStatReward>();

	public readonly List<FightStatData> AllyTeamMembers = new List<FightStatData>();
	public readonly List<FightStatData> EnemyTeamMembers = new List<FightStatData>();

	public readonly List<Pair<MetaItem, int>> ItemsExperience = new List<Pair<MetaItem, int>>();
	public readonly List<Pair<MetaItem, int>> ItemsRewards = new List<Pair<MetaItem, int>>();
	public readonly List<Pair<string, int>> AttributeRewards = new List<Pair<string, int>>();

	private FightStatData _selfMember;
	private FightStatTeamData _allyTeam;
	private FightStatTeamData _enemyTeam;

	private FightStatRoll _roll;

	public FightStatContainer(LuasrvModel model) {
		// A missing key defaults to 0 through the null-coalescing operator.
		memberId = (int)(model["memberId"] ?? 0);

		var fightData = model["fightData"] as AmfArray;

		if (fightData != null) {
			battleModeTypeCode = (int)(fightData["battleModeTypeCode"] ?? 0);
			mapId = (int)(fightData["mapId"] ?? 0);
		}

		var teamsData = model["teams"] as AmfArray;

		if (teamsData != null) {
			foreach (var entry in teamsData.AssociativeElements) {
				var teamData = entry.Value as AmfArray;

				if (teamData != null) {
					var team = new FightStatTeamData(teamData);
					TeamData[team.id] = team;
					Teams.Add(team);
				}
			}
		}

		var warriorsData = model["warriors"] as AmfArray;

		if (warriorsData != null) {
			var list = warriorsData.DenseElements;

			for (int i = 0, j = list.Count; i < j; i++) {
				var warriorData = list[i] as AmfArray;

				if (warriorData != null) {
					var warrior = new FightStatData(warriorData, memberId);
					MemberData[warrior.id] = warrior;
					Members.Add(warrior);
				}
			}
		}

		var rewardsData = model["reward"] as AmfArray;

		if (rewardsData != null) {
			foreach (var entry in rewardsData.AssociativeElements) {
				var key = entry.Key;
				var rewardsArray = entry.Value as AmfArray;

				if (rewardsArray != null) {
					// The "roll" key holds the roll offer, not a reward, so it goes to _roll and
					// stays out of Rewards and RewardData.
					if (key.Equals("roll")) {
						_roll = new FightStatRoll(rewardsArray);
					}
					else {
						var reward = new FightStatReward(key, rewardsArray);
						RewardData[key] = reward;
						Rewards.Add(reward);
					}
				}
			}
		}

		MemberData.TryGetValue(memberId, out _selfMember);

		//- Own team and enemy team
		if (_selfMember != null) {
			var selfTeamId = _selfMember.teamId;

			// With more than two teams, each team other than self's overwrites _enemyTeam, so the
			// last one in Teams is kept.
			for (int i = 0, j = Teams.Count; i < j; i++) {
				var team = Teams[i];

				if (team.id == selfTeamId) {
					_allyTeam = team;
				}
				else {
					_enemyTeam = team;
				}
			}

			// Self lands among the allies; every member with another teamId goes to
			// EnemyTeamMembers, whichever team that is.
			for (int i = 0, j = Members.Count; i < j; i++) {
				var member = Members[i];

				if (member.teamId == selfTeamId) {
					AllyTeamMembers.Add(member);
				}
				else {
					EnemyTeamMembers.Add(member);
				}
			}
		}

		//- Merged rewards
		if (Rewards.Count > 0) {
			// Concatenates each reward's experience, item and attribute entries in reward order,
			// without merging duplicates.
			for (int i = 0, j = Rewards.Count; i < j; i++) {
				var reward = Rewards[i];

				if (reward.ItemsExperience.Count > 0) {
					ItemsExperience.AddRange(reward.ItemsExperience);
				}

				if (reward.ItemsRewards.Count > 0) {
					ItemsRewards.AddRange(reward.ItemsRewards);
				}

				if (reward.Attributes.Count > 0) {
					AttributeRewards.AddRange(reward.Attributes);
				}
			}
		}

		//- Sort
		Members.Sort(FightStatData.Sort);
		AllyTeamMembers.Sort(FightStatData.Sort);
		EnemyTeamMembers.Sort(FightStatData.Sort);

		//- We must have valid container
		if (_selfMember == null) {
			_selfMember = new FightStatData();
		}

		if (_allyTeam == null) {
			_allyTeam = new FightStatTeamData();
		}

		if (_enemyTeam == null) {
			_enemyTeam = new FightStatTeamData();
		}
	}

	// «Access»
	//——————————————————————————————————————————————————————————————————————————————————————————————
	public Maps Map {
		// Looked up from the shared content map on every read, not cached.
		get { return ContentMap.Get.mapsDataStorage.GetObjectByKey(mapId); }
	}

	public BattleModeTypes BattleModeType {
		get { return ContentMap.Get.battleModeTypesStorage.GetObjectByKey(battleModeTypeCode); }
	}

	public FightStatRoll Roll {
		get { return _roll; }
	}

	public FightStatData SelfMember {
		get { return _selfMember; }
	}

	public FightStatTeamData AllyTeam {
		get { return _allyTeam; }
	}

	public FightStatTeamData EnemyTeam {
		get { return _enemyTeam; }
	}

	/// <summary>
	/// Checked in order: ally team winner gives WIN, enemy team winner gives LOSE, then the first
	/// member flagged winner or teamWinner decides. Example: no team flag is set, member 7 is the
	/// winner and self's teamId 2 equals member 7's, so WIN. With a self teamId of 0, only self
	/// being that member counts.
	/// </summary>
	public Outcomes Outcome {
		get {
			//- This condition should cover all team mods
			if (_allyTeam != null && _allyTeam.winner) {
				return Outcomes.WIN;
			}

			//- All enemies will be 'winner = false'
			if (_enemyTeam != null && _enemyTeam.winner) {
				return Outcomes.LOSE;
			}

			//- This catch free-for-all even with team work logic
			var winner = Members.Find(member => member.winner || member.teamWinner);

			if (winner != null && _selfMember != null) {
				if (_selfMember == winner || (_selfMember.teamId > 0 && _selfMember.teamId == winner.teamId)) {
					return Outcomes.WIN;
				}
				else {
					return Outcomes.LOSE;
				}
			}

			//- Default if no-one is winner
			return Outcomes.DRAW;
		}
	}
	
	//——————————————————————————————————————————————————————————————————————————————————————————————

	public FightStatReward GetReward(string type) {
		// Returns null instead of throwing when no reward has this key.
		FightStatReward reward;

		if (RewardData.TryGetValue(type, out reward)) {
			return reward;
		}

		return null;
	}

	public bool HasRewards {
		// True when any merged list has entries or a roll offer was parsed, even if that roll has
		// nothing left.
		get { return ItemsExperience.Count > 0 || ItemsRewards.Count > 0 || AttributeRewards.Count > 0 || Roll != null; }
	}
}
