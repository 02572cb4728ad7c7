/*
 * Fields only, no logic: besides the profile it carries the party flag, selected weapon slot,
 * league and league exp, kill, death, assist and life-time totals, TDM bests, and a meta item list
 * left null until set.
 */
using System.Collections.Generic;

/// <summary>
/// Another player's public profile: identity, clan, look and season statistics.
/// </summary>
public class UserPubDataVO
{
    public int userId;
    public string nick;
    public int level;
    public int avatarId;
    public int skinId;
    public ClanChatDataVO clanInfo;
    public bool isInParty;
    public int selectedWeaponSlotId;
    public int league;
    public int leagueExp;
    public int seasonFights;
    public int fightWins;
    public int itemKills;
    public int itemDeaths;
    public int itemAssists;
    public int bestScoreTdm;
    public int maxFragsTdm;
    public double itemLifeTime;
    public List<MetaItem> metaItems;
}
