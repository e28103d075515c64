
/*
 * C# mirror of the Java PlayerStats interface from Google Play Games, exposing getters for a
 * player's session, recency and spending statistics, with probabilities and percentiles as float
 * and counts as int.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	// C# stub for Java interface defined at [BaseOutputDir]/unityLibrary/ActualSource/Google.Play.Games/out.jar/com/google/android/gms/games/stats/PlayerStats.java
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
