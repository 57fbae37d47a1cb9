// Stands in for the Fabric plug-ins (Crashlytics and Answers; an SDK no registry serves, not in the
// tree) as the game calls them, plus the Fabric runtime's Utils.Log that the in-tree Impl uses.
// Reports and events are written to the log; nothing is sent.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        public static void RecordCustomException(string name, string reason, string stackTraceString)
        {
            Debug.LogWarning("[Crashlytics] custom exception " + name + ": " + reason + "\n" + stackTraceString);
        }

        public static void SetUserName(string name)
        {
            Debug.Log("[Crashlytics] user name: " + name);
        }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            StringBuilder line = new StringBuilder("[Answers] ").Append(eventName);
            if (customAttributes != null)
                foreach (KeyValuePair<string, object> attribute in customAttributes)
                    line.Append(' ').Append(attribute.Key).Append('=').Append(attribute.Value);
            Debug.Log(line.ToString());
        }
    }
}

namespace Fabric.Internal.Runtime
{
    public static class Utils
    {
        public static void Log(string kit, string message)
        {
            Debug.Log("[" + kit + "] " + message);
        }
    }
}
