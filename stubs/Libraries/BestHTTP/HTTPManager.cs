// Stands in for BestHTTP's HTTPManager (the paid Asset Store plug-in; not in the tree) as far as the
// in-tree library pieces use it: the Logger, whose messages go to the engine's log.
using System;

namespace BestHTTP.Logger
{
    public interface ILogger
    {
        void Exception(string division, string msg, Exception ex);
    }

    /// <summary>Writes to UnityEngine.Debug, as BestHTTP's default logger does.</summary>
    public class DefaultLogger : ILogger
    {
        public void Exception(string division, string msg, Exception ex)
        {
            UnityEngine.Debug.LogError(string.Format("[{0}] {1}: {2}", division, msg, ex));
        }
    }
}

namespace BestHTTP
{
    public static partial class HTTPManager
    {
        public static Logger.ILogger Logger { get; set; } = new Logger.DefaultLogger();
    }
}
