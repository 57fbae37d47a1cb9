// Stands in for the parts of BestHTTP's Socket.IO client (the paid Asset Store plug-in; not in the
// tree) that the in-tree Error and EventDescriptor use: the error codes, the socket, the packet and
// the event callback. No connection is made: a socket only keeps and logs the errors emitted on it.
using System.Collections.Generic;

namespace BestHTTP.SocketIO
{
    public enum SocketIOErrors
    {
        UnknownTransport = 0,
        UnknownSid,
        BadHandshakeMethod,
        BadRequest,
        Internal,
        User,
        Custom
    }

    public interface ISocket
    {
        void EmitError(SocketIOErrors errCode, string msg);
    }

    /// <summary>A Socket.IO socket, as far as an event's callbacks see it.</summary>
    public sealed class Socket : ISocket
    {
        /// <summary>The errors emitted on this socket, oldest first.</summary>
        public List<KeyValuePair<SocketIOErrors, string>> Errors { get; } = new List<KeyValuePair<SocketIOErrors, string>>();

        void ISocket.EmitError(SocketIOErrors errCode, string msg)
        {
            Errors.Add(new KeyValuePair<SocketIOErrors, string>(errCode, msg));
            UnityEngine.Debug.LogWarning("Socket.IO error " + errCode + ": " + msg);
        }
    }

    /// <summary>A Socket.IO packet that an event was received in.</summary>
    public sealed class Packet
    {
    }
}

namespace BestHTTP.SocketIO.Events
{
    public delegate void SocketIOCallback(Socket socket, Packet packet, params object[] args);
}
