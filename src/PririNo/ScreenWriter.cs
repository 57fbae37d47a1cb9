using UnityEngine;

namespace PririNo
{
    /// <summary>
    /// Write on screen debug messwages from mobile devices
    /// </summary>

    public class ScreenWriter : MonoBehaviour
    {
        /// <summary>
        /// String to be displayed
        /// </summary>
        static string displayString;
        static ScreenWriter instance;

        /// <summary>
        /// Display all messages on screen
        /// </summary>
        void OnGUI()
        {
            if (Advertisements.Instance.debugMode && displayString != null)
            {
                GUI.Label(new Rect(0, 0, Screen.width, Screen.height), displayString);
#if (UNITY_EDITOR || !UNITY_ANDROID) 
                if (GUI.Button(new Rect(Screen.width - 100, Screen.height - 100, 100, 100), "Clear"))
#else
                if (GUI.Button(new Rect(Screen.width - 400, Screen.height - 400, 400, 400), "Clear"))
#endif
                {
                    displayString = null;
                }
            }
        }

        /// <summary>
        /// Add a message on queue
        /// Waits for update to display them
        /// </summary>
        /// <param name="message"> The message to be printed</param>
        public static void Write(object message)
        {
            if (Advertisements.Instance.debugMode)
            {
                if (instance == null)
                {
                    instance = new GameObject
                    {
                        name = "DebugMessagesHolder"
                    }.AddComponent<ScreenWriter>();
                    displayString += "\nDebugMessages instance created on DebugMessagesHolder";
                }
                displayString = displayString + "\n" + message.ToString();
            }
        }
    }
}
