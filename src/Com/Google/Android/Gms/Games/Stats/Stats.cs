using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{
	// C# stub for Java interface defined at [BaseOutputDir]/unityLibrary/ActualSource/Google.Play.Games/out.jar/com/google/android/gms/games/stats/Stats.java
	public interface Stats
	{
		/// <summary>
		/// The return type names Stats_LoadPlayerStatsResultObject rather than the
		/// Stats_LoadPlayerStatsResult interface. Keep it as it is to match the binding.
		/// </summary>
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
