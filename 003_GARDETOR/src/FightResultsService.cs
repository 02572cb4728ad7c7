/*
 * Returns the id of the highest-scoring team in a fight result, or 0 when no distinct winner
 * exists.
 */
using System.Collections.Generic;
using System.Runtime;

public static class FightResultsService
{
	public static int CalcWinTeamId(Dictionary<int, FightResultTeamVO> teams)
	{
		int maxScore = int.MinValue;
		int minScore = int.MaxValue;
		int winTeamId = -1;
		int loseTeamId = -1;
		foreach (FightResultTeamVO team in teams.Values)
		{
			if (team.score > maxScore)
			{
				winTeamId = team.id;
				maxScore = team.score;
			}
			if (team.score < minScore)
			{
				loseTeamId = team.id;
				minScore = team.score;
			}
		}
		// Ids match with no teams, one team or all scores equal; among tied top scores, the first
		// team seen wins.
		return (winTeamId != loseTeamId) ? winTeamId : 0;
	}
}
