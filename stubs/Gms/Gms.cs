// Stand-in for the Google Play services Android binding types that the game's binding files
// name (com.google.android.gms): types only, as nothing calls them.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient { }
    public class Status { }
    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
