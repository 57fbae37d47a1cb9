/*
 * Keeps a locked list of subscribers and, on each Update call, passes every one the time elapsed
 * since the previous call. Subscribe adds a subscriber once; Unsubscribe removes it. Update copies
 * the list into a reused array under the lock, then calls the subscribers outside the lock.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    public sealed class HeartbeatManager
    {
        public void Unsubscribe(IHeartbeat heartbeat)
        {
            lock (this.heartbeats)
            {
                this.heartbeats.Remove(heartbeat);
            }
        }
        public void Update()
        {
            // The first call has no earlier time to measure from, so it only records the time and
            // runs no callbacks.
            if (this.lastUpdate == DateTime.MinValue)
            {
                this.lastUpdate = DateTime.UtcNow;
            }
            else
            {
                TimeSpan dif = DateTime.UtcNow - this.lastUpdate;
                this.lastUpdate = DateTime.UtcNow;
                int count = 0;
                lock (this.heartbeats)
                {
                    if (this.updateArray == null || this.updateArray.Length < this.heartbeats.Count)
                    {
                        // The array only grows. Entries past count may be old, but the loop never
                        // reads them.
                        Array.Resize<IHeartbeat>(ref this.updateArray, this.heartbeats.Count);
                    }
                    this.heartbeats.CopyTo(0, this.updateArray, 0, this.heartbeats.Count);
                    count = this.heartbeats.Count;
                }
                // Because the calls run outside the lock, a subscriber can subscribe or
                // unsubscribe during its callback. The change takes effect from the next Update.
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        // Any exception from one subscriber is swallowed, so the rest still run.
                        this.updateArray[i].OnHeartbeatUpdate(dif);
                    }
                    catch
                    {
                    }
                }
                return;
            }
        }
        private List<IHeartbeat> heartbeats = new List<IHeartbeat>();
        private IHeartbeat[] updateArray;
        private DateTime lastUpdate = DateTime.MinValue;
        public void Subscribe(IHeartbeat heartbeat)
        {
            lock (this.heartbeats)
            {
                // Skipping duplicates means no subscriber is called twice per Update.
                if (!this.heartbeats.Contains(heartbeat))
                {
                    this.heartbeats.Add(heartbeat);
                }
            }
        }
    }
}
