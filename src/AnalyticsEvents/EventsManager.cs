using System.Collections.Generic;
using UnityEngine;
using Fabric.Answers;

namespace AnalyticsEvents
{
	[CreateAssetMenu (fileName="EventsManager")]
	public class EventsManager : ScriptableObject
	{
		#region PUBLIC

		/// <summary>
		/// These flags are set on the asset; the static senders shown here never read them.
		/// </summary>
		public bool IsTestModeEnabled;

        #region Properties

        public bool IsUnityAnalyticsEnabled;

        public bool IsFabricAnalyticsEnabled;

		public bool IsFabricServiceEnabled;

		#endregion

		#region STATIC METHODS

		/// <summary>
		/// Sends a custom event with its parameters to Fabric Answers.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="eventParameters">Event parameters.</param>
		public static void SendAnalyticsEvent(string eventName,IDictionary<string,object> eventParameters)
		{
			// Copies the parameters into a new Dictionary so the caller's collection is not passed
			// on to Answers; null is passed through as null.
			Answers.LogCustom (eventName, eventParameters == null ? null : new Dictionary<string, object>(eventParameters));
		}

		/// <summary>
		/// Sends the analytics event.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		public static void SendAnalyticsEvent(string eventName)
		{
            // Sends the event with no parameters.
            Answers.LogCustom(eventName, null);
        }

		/// <summary>
		/// Checks the unity analytics status. Show a warning in case they are not enabled.
		/// </summary>
		/// <param name="isEnabled">If set to <c>true</c> is enabled.</param>
		private static void CheckUnityAnalyticsStatus(bool isEnabled)
		{
			if (!isEnabled)
			{
				Debug.LogWarning("Unity Analytics is disabled, go to Window > Services to activate it.");
			}
		}

		#endregion

		#endregion

		#region CORE
		#endregion

	}
	
}
