using System;


namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// A generic message from the server.
    /// </summary>
    public sealed class DataMessage : IServerMessage
    {
        /// <summary>
        /// Data embedded into the message.
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// Stores the parsed value as is, with no cast or copy, so Data holds whatever object the
        /// decoder produced.
        /// </summary>
        void IServerMessage.Parse(object parsed) { this.Data = parsed; }

        /// <summary>
        /// Fixed per class, letting callers choose this type's handling without inspecting the
        /// payload.
        /// </summary>
        MessageTypes IServerMessage.Type { get { return MessageTypes.Data; } }
    }
}
