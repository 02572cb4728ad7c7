/*
 * Value objects describing a finished fight, each marked for generation. Field attributes map
 * members to server keys, including entries nested under fightData and the userMiniData node.
 */
using System.Collections.Generic;
using GARDETOR.GOB.Codegen;

[ValueObjectGeneration]
public class FightResultMemberVO
{
    public int id;

    public int assistKills;

    public int deaths;

    public int kills;

    public int pos;

    public int score;

    public int teamId;

    public bool teamWinner;

    [ValueObjectField("userMiniData")]
    public ChatDataVO chatData;
}

[ValueObjectGeneration]
public class FightResultTeamVO
{
    public int id;

    public int frags;

    public int score;

    public bool winner;
}

[ValueObjectGeneration]
public class FullFightResultVO
{
    public string id;

    /// <summary>
    /// The two-segment path reads mapModeId from inside the fightData entry instead of from the top
    /// level.
    /// </summary>
    [ValueObjectField("fightData", "mapModeId")]
    public int mapModeId;
	
	[ValueObjectField("fightData", "started")]
    public double started;
	
	[ValueObjectField("fightData", "finished")]
    public double finished;

    [ValueObjectField("teams")]
    public Dictionary<int, FightResultTeamVO> teams;

    [ValueObjectField("members")]
    public List<FightResultMemberVO> members;

    [ValueObjectField("private")]
    public bool privateFight;

    [ValueObjectField("fairplay")]
    public bool fairplay;

    /// <summary>
    /// Returns the first non-null team flagged as winner, in the dictionary's enumeration order.
    /// Returns null when teams is null or when no team won.
    /// </summary>
    public FightResultTeamVO GetWinnerTeam()
    {
        if (object.ReferenceEquals(teams, null))
        {
            return null;
        }
        foreach (FightResultTeamVO item in teams.Values)
        {
            if (!object.ReferenceEquals(item, null) && item.winner)
            {
                return item;
            }
        }
        return null;
    }
}
