/*
 * Hands out one shared lock object per Uri from a static dictionary guarded by a single global
 * lock; Remove and Clear drop entries, so a later Acquire creates a fresh object.
 */
using System;
using System.Collections.Generic;

#pragma warning disable
namespace BestHTTP.Caching
{
    internal sealed class HTTPCacheFileLock
    {
        private static Dictionary<Uri, object> FileLocks = new Dictionary<Uri, object>();
        private static object Locker = new object();

        internal static void Clear()
        {
            lock(Locker)
                FileLocks.Clear();
        }

        internal static object Acquire(Uri uri)
        {
            lock (Locker)
            {
                object uriLock;
                // Lookup and insert share one lock, so concurrent callers for the same Uri get the
                // same object.
                if (!FileLocks.TryGetValue(uri, out uriLock))
                    FileLocks.Add(uri, uriLock = new object());

                return uriLock;
            }
        }

        internal static void Remove(Uri uri)
        {
            lock (Locker)
                if (FileLocks.ContainsKey(uri))
                    FileLocks.Remove(uri);
        }
    }
}
#pragma warning restore
