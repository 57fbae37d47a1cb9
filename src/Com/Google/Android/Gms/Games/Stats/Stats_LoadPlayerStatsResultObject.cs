/*
 * Wraps a Java player-stats load result held by pointer, exposing its player stats and status by
 * calling the Java getters and wrapping each returned pointer in a C# object.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject : global::Google.Developers.JavaObjWrapper, Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResult, Com.Google.Android.Gms.Common.Api.Result
	{
		private const string ClassName = "com/google/android/gms/games/stats/Stats$LoadPlayerStatsResult";

		public Stats_LoadPlayerStatsResultObject(System.IntPtr ptr) : base(ptr)
		{
		}

		public Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats()
		{
			// The signature string must match the Java method exactly for the JNI lookup to
			// succeed; each call builds a new wrapper.
			System.IntPtr playerStatsPtr = this.InvokeCall<System.IntPtr>("getPlayerStats", "()Lcom/google/android/gms/games/stats/PlayerStats;", new object[0]);
			return new Com.Google.Android.Gms.Games.Stats.PlayerStatsObject(playerStatsPtr);
		}

		public Com.Google.Android.Gms.Common.Api.Status getStatus()
		{
			// Follows the getPlayerStats pattern, wrapping the returned Status pointer.
			System.IntPtr statusPtr = this.InvokeCall<System.IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;", new object[0]);
			return new Com.Google.Android.Gms.Common.Api.Status(statusPtr);
		}
	}
}
