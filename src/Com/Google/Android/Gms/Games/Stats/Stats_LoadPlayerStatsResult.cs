using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	// C# stub for Java interface defined at [BaseOutputDir]/unityLibrary/ActualSource/Google.Play.Games/out.jar/com/google/android/gms/games/stats/Stats.java
	public interface Stats_LoadPlayerStatsResult : Result
	{
		/// <summary>
		/// Returns the statistics carried by this load result. The result also exposes getStatus
		/// through Result.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
