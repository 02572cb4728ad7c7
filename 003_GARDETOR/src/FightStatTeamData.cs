using System;
using Interlace.Amf;

/// <summary>
/// One team's result as the server reports it after the fight.
/// </summary>
public class FightStatTeamData : FightResultTeamVO
{
    public FightStatTeamData()
    {
    }

    public FightStatTeamData(AmfArray data)
    {
        id = Convert.ToInt32(data["id"] ?? 0);
        score = Convert.ToInt32(data["score"] ?? 0);
        frags = Convert.ToInt32(data["frags"] ?? 0);
        winner = true.Equals(data["winner"]);
    }
}
