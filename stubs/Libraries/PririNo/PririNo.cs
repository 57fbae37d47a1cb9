// Stands in for the parts of the PririNo ad-mediation package (not in the tree but for its Custom*
// ad classes, AdOrder and ScreenWriter) that those in-tree pieces name: the mediation enums and
// settings and the Advertisements object whose debugMode ScreenWriter reads. The ICustomAds
// interface is in stubs/Libraries/InGame, as it names the game's own ad enums.
namespace PririNo
{
    /// <summary>The ad networks an order can mediate between.</summary>
    public enum SupportedMediation
    {
        OrderMediation,
        PercentMediation
    }

    /// <summary>One ad network's place in an order.</summary>
    public class MediationSettings
    {
    }

    /// <summary>One ad network's ids for one platform.</summary>
    public class PlatformSettings
    {
    }

    public class Advertisements
    {
        private static Advertisements instance;

        public static Advertisements Instance
        {
            get { return instance ?? (instance = new Advertisements()); }
        }

        /// <summary>When on, ScreenWriter shows its debug messages on screen.</summary>
        public bool debugMode;
    }
}
