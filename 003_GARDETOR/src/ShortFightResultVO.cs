/*
 * A fight's summary in public fields: kills, deaths, score and team id, plus teams keyed by
 * integer.
 */
using System.Collections.Generic;

public class ShortFightResultVO
{
    public string id;
    public int assistKills;
    public double createTime;
    public int deaths;
    public int kills;
    public int mapModeId;
    public int score;
    public int teamId;
    public bool privateFight;
    public bool fairplay;
    public Dictionary<int, FightResultTeamVO> teams;
}
