/*
 * Exposes a Java PlayerStats object to C# through JavaObjWrapper. Each instance getter forwards to
 * the Java method of the same name through InvokeCall, while the static properties read static
 * fields of the Java class directly, with no instance needed.
 */
namespace Com.Google.Android.Gms.Games.Stats {
	public class PlayerStatsObject : global::Google.Developers.JavaObjWrapper, global::Com.Google.Android.Gms.Games.Stats.PlayerStats {
		/// <summary>
		/// JNI-style slash-separated class path, used only by the static field lookups below.
		/// </summary>
		private const string CLASS_NAME = "com/google/android/gms/games/stats/PlayerStats";

		public float getSpendProbability() {
			// "()F" is the JNI signature for a method taking no arguments and returning float, so
			// the argument array is empty.
			return this.InvokeCall< float >("getSpendProbability", "()F", new object[] {});
		}

		public static int CONTENTS_FILE_DESCRIPTOR {
			get {
				// The Java field is looked up again on every get; nothing is cached on the C#
				// side.
				return global::Google.Developers.JavaObjWrapper.GetStaticIntField(CLASS_NAME, "CONTENTS_FILE_DESCRIPTOR");
			}
		}

		public float getChurnProbability() {
			return this.InvokeCall< float >("getChurnProbability", "()F", new object[] {});
		}

		public float getSessionPercentile() {
			return this.InvokeCall< float >("getSessionPercentile", "()F", new object[] {});
		}

		public float getTotalSpendNext28Days() {
			return this.InvokeCall< float >("getTotalSpendNext28Days", "()F", new object[] {});
		}

		public static float UNSET_VALUE {
			get {
				return global::Google.Developers.JavaObjWrapper.GetStaticFloatField(CLASS_NAME, "UNSET_VALUE");
			}
		}

		public int getNumberOfSessions() {
			// "()I" marks an int return, matching InvokeCall<int>.
			return this.InvokeCall< int >("getNumberOfSessions", "()I", new object[] {});
		}

		public static int PARCELABLE_WRITE_RETURN_VALUE {
			get {
				return global::Google.Developers.JavaObjWrapper.GetStaticIntField(CLASS_NAME, "PARCELABLE_WRITE_RETURN_VALUE");
			}
		}

		public float getHighSpenderProbability() {
			return this.InvokeCall< float >("getHighSpenderProbability", "()F", new object[] {});
		}

		public float getAverageSessionLength() {
			return this.InvokeCall< float >("getAverageSessionLength", "()F", new object[] {});
		}

		public int getDaysSinceLastPlayed() {
			return this.InvokeCall< int >("getDaysSinceLastPlayed", "()I", new object[] {});
		}

		/// <summary>
		/// The pointer goes to the base wrapper, and every instance call in this class targets that
		/// Java object.
		/// </summary>
		public PlayerStatsObject(System.IntPtr ptr) : base(ptr) {
		}

		public float getSpendPercentile() {
			return this.InvokeCall< float >("getSpendPercentile", "()F", new object[] {});
		}

		public int getNumberOfPurchases() {
			return this.InvokeCall< int >("getNumberOfPurchases", "()I", new object[] {});
		}
	}
}
