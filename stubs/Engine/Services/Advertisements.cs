// Stand-in for Unity Ads (UnityEngine.Advertisements): Initialize, IsReady, isShowing, Show with
// ShowOptions.resultCallback. No ad network is reached: no ad is ever ready and a shown ad is not
// watched (ShowResult.Skipped), unless a test's own call sets Advertisement.ready and
// Advertisement.result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed = 0,
        Skipped = 1,
        Finished = 2
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }

    }

    public static class Advertisement
    {
        /// <summary>Test hook: whether an ad is ready (none is, unless a test says so).</summary>
        public static bool ready;

        /// <summary>Test hook: how a shown ad ends (not watched, unless a test says so).</summary>
        public static ShowResult result = ShowResult.Skipped;

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static string gameId { get; private set; }

        public static void Initialize(string gameId) => Initialize(gameId, false);

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            isInitialized = true;
        }

        public static bool IsReady() => IsReady(null);

        public static bool IsReady(string placementId) => isInitialized && ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            if (!IsReady(placementId))
            {
                showOptions?.resultCallback?.Invoke(ShowResult.Failed);
                return;
            }
            isShowing = true;
            try { showOptions?.resultCallback?.Invoke(result); }
            finally { isShowing = false; }
        }
    }
}
