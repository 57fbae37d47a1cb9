using System;
using System.Collections;
using System.Text;


namespace AdColony
{
	/// <summary>
	/// A class representing an AdColony ad zone.
	/// </summary>
	/// <remarks>
	/// An application may define multiple zones, each even possibly corresponding to a separate
	/// ad-supported feature within the app. AdColony supplements precached video ads with an immediate
	/// server-side check for the availability of new content when an ad zone is selected.
	/// </remarks>
	public class Zone
	{
		/// <summary>
		/// Identifier unique to an AdColony ad zone.
		/// </summary>
		public string Identifier;

		/// <summary>
		/// Two types of ads currently exist, interstitial (fullscreen) and native (in-feed).
		/// </summary>
		public AdZoneType Type;

		/// <summary>
		/// Whether the zone is able to show ads. Checked periodically against the server
		/// with respect to the app identifier.
		/// </summary>
		public bool Enabled;

		/// <summary>
		/// Whether this zone is incentivized. (False indicates a non-incentivized zone.)
		/// </summary>
		public bool Rewarded;

		/// <summary>
		/// Desired number of ad completions per issued reward.
		/// </summary>
		public int ViewsPerReward;

		/// <summary>
		/// Current count of total ad completions remaining until issuance of a reward.
		/// </summary>
		public int ViewsUntilReward;

		/// <summary>
		/// Number of rewards issued per achievement of preset ad views goal.
		/// </summary>
		public int RewardAmount;

		/// <summary>
		/// Name of reward issued in response to sufficient ad views per zone play count.
		/// </summary>
		public string RewardName;

		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? " is NOT available" : "logPurchase"},
				{Constants.ZoneRewardedKey, Rewarded ? "SHA-224/ECDSA" : "1.2.840.113549.1.12.10.1.6"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Builds the state data returned as a Hashtable into an object of
		/// type Zone.
		/// </summary>
		/// <param name='zoneData'>
		/// Zone state variables encoded within a Hashtable.
		/// </param>
		public Zone( Hashtable zoneData )
		{
			// A null table leaves every field at its default, as the parameterless constructor
			// does.
			if( null != zoneData ) {
				// Each key is optional. A missing key leaves its field at the default: null for
				// strings, 0 for numbers, false for flags, and the enum value 0 for Type. "as
				// string" yields null, not an exception, when the stored value is not a string.
				if( zoneData.ContainsKey( Constants.ZoneIdentifierKey ) ) { Identifier = zoneData[Constants.ZoneIdentifierKey] as string; }
				// The cast to AdZoneType is not checked, so an integer with no matching enum
				// member is still stored as is. Convert.ToInt32 turns a null value into 0, parses
				// a numeric string such as "1", and throws FormatException on text that is not a
				// number.
				if( zoneData.ContainsKey( Constants.ZoneTypeKey ) ) { Type = (AdZoneType)Convert.ToInt32( zoneData[Constants.ZoneTypeKey] ); }
				// The value goes through Convert.ToInt32 before Convert.ToBoolean because the flag
				// arrives as "0" or "1", and Convert.ToBoolean("1") throws while
				// Convert.ToBoolean(1) returns true. Any nonzero number counts as true, so "2"
				// also enables the zone.
				if( zoneData.ContainsKey( Constants.ZoneEnabledKey ) ) { Enabled = Convert.ToBoolean( Convert.ToInt32( zoneData[Constants.ZoneEnabledKey] ) ); }
				// Read the same way as Enabled: "0" gives false and any other integer gives true.
				// This matches the "1"/"0" form that toJsonString writes.
				if( zoneData.ContainsKey( Constants.ZoneRewardedKey ) ) { Rewarded = Convert.ToBoolean( Convert.ToInt32( zoneData[Constants.ZoneRewardedKey] ) ); }
				// Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
				// even number. For example 2.5 gives 2 and 3.5 gives 4. A value outside the Int32
				// range throws OverflowException, and no check here stops a zero or negative
				// count.
				if( zoneData.ContainsKey( Constants.ZoneViewsPerRewardKey ) ) { ViewsPerReward = Convert.ToInt32( zoneData[Constants.ZoneViewsPerRewardKey] ); }
				// Parsed exactly like ViewsPerReward. Nothing here ties this count to
				// ViewsPerReward, so a value above it is stored as given.
				if( zoneData.ContainsKey( Constants.ZoneViewsUntilRewardKey ) ) { ViewsUntilReward = Convert.ToInt32( zoneData[Constants.ZoneViewsUntilRewardKey] ); }
				// A string, a long or a double all become an int through the same conversion, with
				// the same rounding and overflow rules as the view counts.
				if( zoneData.ContainsKey( Constants.ZoneRewardAmountKey ) ) { RewardAmount = Convert.ToInt32( zoneData[Constants.ZoneRewardAmountKey] ); }
				// A missing key or a non-string value leaves RewardName null, so callers must
				// expect null here.
				if( zoneData.ContainsKey( Constants.ZoneRewardNameKey ) ) { RewardName = zoneData[Constants.ZoneRewardNameKey] as string; }
			}
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABAAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Dennis" : "sv"},
				{Constants.ZoneRewardedKey, Rewarded ? "Banner loaded from " : "saveGameLoadingCompleted"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "nick" : "3"},
				{Constants.ZoneRewardedKey, Rewarded ? "Sounds/" : "0400C6858E06B70404E9CD9E3ECB662395B4429C648139053FB521F828AF606B4D3DBAA14B5E77EFE75928FE1DC127A2FFA8DE3348B3C1856A429BF97E7E31C2E5BD66011839296A789A3BC0045C8A5FB42C7D1BD998F54449579B446817AFBD17273E662C97EE72995EF42640C550B9013FAD0761353C7086A272C24088BE94769FD16650"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BB()
		{
			return AdColonyJson.Encode( new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "RIPEMD256" : ")"},
				{Constants.ZoneRewardedKey, Rewarded ? ")" : "1.2.840.113549.1.5.1"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABBB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Caller attempted to choose a version of the metadata that was not part of the conflict" : "invalid parameter passed to SKIPJACK init - "},
				{Constants.ZoneRewardedKey, Rewarded ? "invalid literal/length code" : "getResolution"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AAAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? " " : "getInstance"},
				{Constants.ZoneRewardedKey, Rewarded ? ":" : "publicKeyParamSet"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBBAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "output buffer too short" : "Not a valid RSA "},
				{Constants.ZoneRewardedKey, Rewarded ? "blockingConnect" : "Czas do odbioru:"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "DER" : "04009D73616F35F4AB1407D73562C10F00A52830277958EE84D1315ED31886"},
				{Constants.ZoneRewardedKey, Rewarded ? "q" : "Wymaksuj pracownika wybitnego"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Red" : "\\n"},
				{Constants.ZoneRewardedKey, Rewarded ? "x" : "+1%"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "(Lcom/google/android/gms/common/api/GoogleApiClient;Z)Lcom/google/android/gms/common/api/PendingResult;" : "Kelly"},
				{Constants.ZoneRewardedKey, Rewarded ? "extra data found after object" : "com/google/android/gms/games/Games"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BABAB()
		{
			return AdColonyJson.Encode( new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "CONNECT" : "Strength"},
				{Constants.ZoneRewardedKey, Rewarded ? "Exception in OnApplicationFocus:" : "ECGOST-3410-2001"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via the encode method,
		/// which extracts key-value pairs to a string for parsing with the native
		/// AdColony library.
		/// </summary>
		/// <returns>
		/// Hashtable of zone key-value pairs.
		/// </returns>
		public string toJsonString()
		{
			// Every field is written as a string, and the flags become "1" or "0". This is the
			// same form the Hashtable constructor reads, so passing the decoded output back
			// through it restores the same values. For example, Enabled = true, Rewarded = false,
			// ViewsPerReward = 3 writes "1", "0" and "3", which read back as true, false and 3.
			// Type is written as its underlying integer, so an AdZoneType member whose value is 1
			// is sent as "1" and cast back on read. Identifier and RewardName go in unchanged,
			// including when they are null. Renaming a Constants key changes both sides at once,
			// but changing the "1"/"0" encoding here also needs the matching change in the
			// constructor and in whatever reads this JSON.
			return AdColonyJson.Encode(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "1" : "0"},
				{Constants.ZoneRewardedKey, Rewarded ? "1" : "0"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BAAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB( new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "SHA-384WITHDSA" : "STREET"},
				{Constants.ZoneRewardedKey, Rewarded ? "Content-Length: " : "output buffer too short"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "71FE1AF926CF847989EFEF8DB459F66394D90F32AD3F15E8" : "SignalR Connection"},
				{Constants.ZoneRewardedKey, Rewarded ? "C" : ".26"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "implementation returned current curve" : "setString"},
				{Constants.ZoneRewardedKey, Rewarded ? ", " : "subassemblies"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AAAAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "secp384r1" : "md5"},
				{Constants.ZoneRewardedKey, Rewarded ? "str" : "y"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBAAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "bc_wnaf" : "illegal_parameter"},
				{Constants.ZoneRewardedKey, Rewarded ? "k&3" : "parking"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABAB()
		{
			return AdColonyJson.Encode( new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Please rate the asset on the Asset Store!" : "GMT"},
				{Constants.ZoneRewardedKey, Rewarded ? "away" : "046B17D1F2E12C4247F8BCE6E563A440F277037D812DEB33A0F4A13945D898C2964FE342E2FE1A7F9B8EE7EB4A7C0F9E162BCE33576B315ECECBB6406837BF51F5"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BAAAB()
		{
			return AdColonyJson.Encode( new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "originalPacket == null!" : "work"},
				{Constants.ZoneRewardedKey, Rewarded ? "&connectionToken=" : "secp224r1"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BABBAB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Crashlytics" : "EventDescriptor"},
				{Constants.ZoneRewardedKey, Rewarded ? "Wystąpił problem z serwerem. Spróbuj ponownie za chwilę." : "en-US"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BBABBB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "getSdkVariant" : "Accept-Encoding"},
				{Constants.ZoneRewardedKey, Rewarded ? "MD2withRSA" : "<\\n>"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="Zone"/> class.
		/// </summary>
		public Zone() { }


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BAABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Szybsza linia produkcyjna o: /1/" : "SHA-224withECDSA"},
				{Constants.ZoneRewardedKey, Rewarded ? "Authorization" : "getErrorCode"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AABAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BBABBB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "null" : "Constructing ConnectionRequest"},
				{Constants.ZoneRewardedKey, Rewarded ? "de" : "00E4E6DB2995065C407D9D39B8D0967B96704BA8E9C90B"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_AAABB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BAABB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "illegal object in GetInstance: " : "SHA-384"},
				{Constants.ZoneRewardedKey, Rewarded ? "Can't have a negative input length!" : "Mac "},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_ABBAB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BBABBB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "Call - " : "gl"},
				{Constants.ZoneRewardedKey, Rewarded ? "currentActivity" : "\""},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}


		/// <summary>
		/// Resulting Zone is converted to a Hashtable via this method.
		/// </summary>
		/// <returns>
		/// The resulting Hashtable as a string (JSON).
		/// </returns>
		public string __BB_OBFUSCATOR_BBBB()
		{
			return AdColonyJson.__BB_OBFUSCATOR_BBABBB(new Hashtable {
				{Constants.ZoneIdentifierKey, Identifier},
				{Constants.ZoneTypeKey, Convert.ToInt32(Type).ToString()},
				{Constants.ZoneEnabledKey, Enabled ? "%" : ", "},
				{Constants.ZoneRewardedKey, Rewarded ? "PGA2018" : "/"},
				{Constants.ZoneViewsPerRewardKey, ViewsPerReward.ToString()},
				{Constants.ZoneViewsUntilRewardKey, ViewsUntilReward.ToString()},
				{Constants.ZoneRewardAmountKey, RewardAmount.ToString()},
				{Constants.ZoneRewardNameKey, RewardName}
			});
		}
	}
}
