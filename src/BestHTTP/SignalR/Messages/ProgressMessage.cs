/*
 * Reads the id and progress of a hub invocation from a server message: Parse takes the nested "P"
 * dictionary and fills both properties from its "I" and "D" entries.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP.SignalR.Messages
{
    public sealed class ProgressMessage : IServerMessage, IHubMessage
    {
        #region Public Properties

        public ulong InvocationId { get; private set; }
        public double Progress { get; private set; }

        #endregion

        #region IServerMessage implementation

        MessageTypes IServerMessage.Type { get { return MessageTypes.Progress; } }

        void IServerMessage.Parse(object data)
        {
            var root = data as IDictionary<string, object>;
            var P = root["P"] as IDictionary<string, object>;

            // Going through ToString lets the entry be either a number or a numeric string;
            // double.Parse below uses the current culture.
            InvocationId = ulong.Parse(P["I"].ToString());
            Progress = double.Parse(P["D"].ToString());
        }

        #endregion
    }
}
