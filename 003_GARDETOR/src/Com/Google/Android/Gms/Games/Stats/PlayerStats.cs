/*
 * Read-only player statistics: average session length, session and purchase counts, days since
 * last play, and churn, spend and high-spender probabilities with session and spend percentiles.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public interface PlayerStats
	{
		float getAverageSessionLength();
		float getChurnProbability();
		int getDaysSinceLastPlayed();
		int getNumberOfPurchases();
		int getNumberOfSessions();
		float getSessionPercentile();
		float getSpendPercentile();
		float getSpendProbability();
		float getHighSpenderProbability();
		float getTotalSpendNext28Days();
	}

}
