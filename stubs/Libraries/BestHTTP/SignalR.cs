// Stands in for the parts of BestHTTP's SignalR and SignalR Core clients (the paid Asset Store
// plug-in; not in the tree) that the in-tree message classes implement or name: the message
// interfaces and the message type enums.
using System;

namespace BestHTTP.SignalR
{
    /// <summary>The kinds of message a SignalR server sends.</summary>
    public enum MessageTypes
    {
        KeepAlive,
        Data,
        Multiple,
        MethodCall,
        Result,
        Failure,
        Progress
    }
}

namespace BestHTTP.SignalR.Messages
{
    /// <summary>A message from the server, filled from its decoded JSON.</summary>
    public interface IServerMessage
    {
        MessageTypes Type { get; }
        void Parse(object data);
    }

    /// <summary>A server message that answers a hub method call.</summary>
    public interface IHubMessage
    {
        UInt64 InvocationId { get; }
    }
}

namespace BestHTTP.SignalRCore.Messages
{
    /// <summary>The message types of the SignalR Core hub protocol, with their protocol numbers.</summary>
    public enum MessageTypes : int
    {
        Handshake = 0,
        Invocation = 1,
        StreamItem = 2,
        Completion = 3,
        StreamInvocation = 4,
        CancelInvocation = 5,
        Ping = 6,
        Close = 7
    }
}
