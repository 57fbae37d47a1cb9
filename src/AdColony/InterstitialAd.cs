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
				// Finalizers run on the GC thread, so the native ad is freed by a queued action on
				// the shared game object instead of being destroyed directly here.
				Ads.SharedGameObject.EnqueueAction(delegate
				{
					Ads.DestroyAd(Id);
				});
			}
		}

		/// <summary>
		/// Only keys present in the table are overwritten; a null table changes nothing.
		/// </summary>
		public void UpdateValues(System.Collections.Hashtable A)
		{
			if (((object)A) != null)
			{
				if (A.ContainsKey("zone_id"))
				{
					ZoneId = A["zone_id"] as string;
				}

				if (A.ContainsKey("expired"))
				{
					// Convert.ToBoolean throws if the value is a string other than "true" or
					// "false".
					Expired = System.Convert.ToBoolean(A["expired"]);
				}

				if (A.ContainsKey("id"))
				{
					Id = A["id"] as string;
				}
			}
		}

        public InterstitialAd(System.Collections.Hashtable A)
		{
			UpdateValues(A);
		}

        private bool IsValid() {
            return !string.IsNullOrEmpty(Id);
        }
    }
}
