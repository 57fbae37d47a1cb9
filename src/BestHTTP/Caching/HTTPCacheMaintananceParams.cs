using System;

#pragma warning disable
namespace BestHTTP.Caching
{
    /// <summary>
    /// Parameters to fine tune cache maintanance.
    /// </summary>
    public sealed class HTTPCacheMaintananceParams
    {
        /// <summary>
        /// How old Entities are deleted from the cache.
        /// </summary>
        public TimeSpan DeleteOlder { get; private set; }

        /// <summary>
        /// How large size the cache can reach before maintanance will remove the oldest entries.
        /// </summary>
        public UInt64 MaxCacheSize { get; private set; }

        /// <summary>
        /// Constructor to set up all needed parameters.
        /// </summary>
        /// <param name="deleteOlder">How old Entities are deleted from the cache.</param>
        /// <param name="maxCacheSize">How large size the cache can reach before maintanance will remove the oldest entries.</param>
        public HTTPCacheMaintananceParams(TimeSpan deleteOlder, UInt64 maxCacheSize)
        {
            // Neither value is checked here, so a zero age or zero size is stored as given.
            this.DeleteOlder = deleteOlder;
            // This is the total size the cache may reach before maintenance removes the oldest
            // entries.
            this.MaxCacheSize = maxCacheSize;
        }
    }
}
#pragma warning restore
