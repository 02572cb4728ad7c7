using System;
using Interlace.Amf;

/// <summary>
/// One fighter's result as the server reports it after the fight.
/// </summary>
public class FightStatData : FightResultMemberVO
{
    public bool winner;
    public bool isSelf;

    public FightStatData()
    {
    }

    public FightStatData(AmfArray data, int memberId)
    {
        id = Convert.ToInt32(data["id"] ?? 0);
        teamId = Convert.ToInt32(data["teamId"] ?? 0);
        pos = Convert.ToInt32(data["pos"] ?? 0);
        score = Convert.ToInt32(data["score"] ?? 0);
        kills = Convert.ToInt32(data["kills"] ?? 0);
        deaths = Convert.ToInt32(data["deaths"] ?? 0);
        assistKills = Convert.ToInt32(data["assistKills"] ?? 0);
        winner = true.Equals(data["winner"]);
        teamWinner = true.Equals(data["teamWinner"]);
        isSelf = id == memberId;
    }

    /// <summary>
    /// By place in the fight, the first place first.
    /// </summary>
    public static int Sort(FightStatData a, FightStatData b)
    {
        return a.pos.CompareTo(b.pos);
    }
}
