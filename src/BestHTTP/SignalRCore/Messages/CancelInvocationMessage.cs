#if !BESTHTTP_DISABLE_SIGNALR_CORE
namespace BestHTTP.SignalRCore.Messages
{
    public struct CancelInvocationMessage
    {
        public string invocationId;

        public MessageTypes type { get { return MessageTypes.CancelInvocation; } }
    }
}
#endif
