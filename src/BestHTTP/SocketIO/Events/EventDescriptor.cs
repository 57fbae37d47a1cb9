/*
 * Holds the callbacks registered for one Socket.IO event and invokes them. Call copies the
 * Callbacks list into a reusable array before invoking, so callbacks that change the list during
 * dispatch do not disturb the loop. A callback that throws is reported through the socket's
 * EmitError and logged, and the remaining callbacks still run. When OnlyOnce is set, each invoked
 * callback is removed from the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BestHTTP.SocketIO.Events
{
    internal sealed class EventDescriptor
    {
        public bool OnlyOnce { get; private set; }
        public bool AutoDecodePayload { get; private set; }
        public List<SocketIOCallback> Callbacks { get; private set; }

        /// <summary>
        /// Scratch array that only grows, so it can be longer than Callbacks; slots past Count stay
        /// null.
        /// </summary>
        private SocketIOCallback[] Implementations;

        public EventDescriptor(bool onlyOnce, bool autoDecode, SocketIOCallback eventCallback)
        {
            this.OnlyOnce = onlyOnce;
            this.AutoDecodePayload = autoDecode;

            this.Callbacks = new List<SocketIOCallback>(1);

            if (eventCallback != null)
                this.Callbacks.Add(eventCallback);
        }

        public void Call(Socket socket, Packet packet, params object[] args)
        {
            // For example, 3 callbacks with an array of length 2 resize it to 3.
            if (Implementations == null || Implementations.Length < this.Callbacks.Count)
            {
                Array.Resize(ref Implementations, this.Callbacks.Count);
            }

            this.Callbacks.CopyTo(Implementations);

            for (int i = 0; i < Implementations.Length; ++i)
            {
                try
                {
                    var impl = Implementations[i];
                    if (impl != null)
                        impl(socket, packet, args);
                }
                catch (Exception ex)
                {
                    ((ISocket)socket).EmitError(SocketIOErrors.User, ex.Message + " " + ex.StackTrace);
                    HTTPManager.Logger.Exception("EventDescriptor", "Call", ex);
                }
                // if after the call the once flag still marked set
                if (this.OnlyOnce)
                {
                    // Removal happens even when the callback threw.
                    this.Callbacks.Remove(Implementations[i]);
                }

                // Reset implementation array so further empty entries will be skipped
                Implementations[i] = null;
            }
        }
    }
}
