/*
 * Holds an ad's zone, expiry flag and id, read from a hashtable; finalizing one with a non-empty
 * id queues that id's destruction.
 */
namespace AdColony
{
	public class InterstitialAd
	{
		public string ZoneId;

		public bool Expired;

		public string Id;

		~InterstitialAd()
		{
			if (IsValid())
			{
				// Finalizers run on the garbage collector's thread, so destruction is queued
				// rather than called directly.
				Ads.SharedGameObject.EnqueueAction(delegate
				{
					Ads.DestroyAd(Id);
				});
			}
		}

		/// <summary>
		/// Absent keys leave their fields unchanged, and a null table changes nothing.
		/// </summary>
		public void UpdateValues(System.Collections.Hashtable values)
		{
			if (values != null)
			{
				if (values.ContainsKey("zone_id"))
				{
					ZoneId = values["zone_id"] as string;
				}

				if (values.ContainsKey("expired"))
				{
					Expired = System.Convert.ToBoolean(values["expired"]);
				}

				if (values.ContainsKey("id"))
				{
					Id = values["id"] as string;
				}
			}
		}

        public InterstitialAd(System.Collections.Hashtable values)
		{
			UpdateValues(values);
		}

        private bool IsValid() {
            return !string.IsNullOrEmpty(Id);
        }
    }
}
