using System;
using System.Collections.Generic;

namespace BestHTTP.SignalR.Messages
{
    public sealed class ResultMessage : IServerMessage, IHubMessage
    {
        /// <summary>
        /// Identifier of this message.
        /// </summary>
        public UInt64 InvocationId { get; private set; }

        /// <summary>
        /// Return value of a task.
        /// </summary>
        public object ReturnValue { get; private set; }

        /// <summary>
        /// Current state of the hub.
        /// </summary>
        public IDictionary<string, object> State { get; private set; }

        #region IHubMessage Implementation

        MessageTypes IServerMessage.Type { get { return MessageTypes.Result; } }

        void IServerMessage.Parse(object data)
        {
            // If data is not a string-keyed dictionary, dic is null and the next line throws
            // NullReferenceException.
            IDictionary<string, object> dic = data as IDictionary<string, object>;

            // "I" is the only key read unconditionally: a missing key throws KeyNotFoundException,
            // and a value that is not a non-negative integer of at most 64 bits makes UInt64.Parse
            // throw. Going through ToString accepts the id whether the parser produced a number or
            // a string.
            this.InvocationId = UInt64.Parse(dic["I"].ToString());

            object Result;
            if (dic.TryGetValue("R", out Result))
                this.ReturnValue = Result;

            // The same out variable is reused for state. If "S" holds something other than a
            // dictionary, State is set to null rather than throwing.
            if (dic.TryGetValue("S", out Result))
                this.State = Result as IDictionary<string, object>;
        }

        #endregion
    }

    public sealed class FailureMessage : IServerMessage, IHubMessage
    {
        /// <summary>
        /// Used to identify the request/response.
        /// </summary>
        public UInt64 InvocationId { get; private set; }

        /// <summary>
        /// Error message from the hub.
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// The hub invocation threw an exception
        /// </summary>
        public bool IsHubError { get; private set; }

        /// <summary>
        /// Additiona data from the hub.
        /// </summary>
        public IDictionary<string, object> AdditionalData { get; private set; }

        /// <summary>
        /// Stack trace of the exception.
        /// </summary>
        public string StackTrace { get; private set; }

        /// <summary>
        /// State of the hub.
        /// </summary>
        public IDictionary<string, object> State { get; private set; }

        #region IServerMessage Implementation

        MessageTypes IServerMessage.Type { get { return MessageTypes.Failure; } }

        void IServerMessage.Parse(object data)
        {
            IDictionary<string, object> dic = data as IDictionary<string, object>;

            this.InvocationId = UInt64.Parse(dic["I"].ToString());

            object temp;
            // Absent keys leave their properties at default: null strings and dictionaries, and
            // false for IsHubError.
            if (dic.TryGetValue("E", out temp))
                this.ErrorMessage = temp.ToString();

            if (dic.TryGetValue("H", out temp))
                this.IsHubError = temp is bool ? (bool)temp : ((int.Parse(temp.ToString()) == 1) ? true : false);

            if (dic.TryGetValue("D", out temp))
                this.AdditionalData = temp as IDictionary<string, object>;

            if (dic.TryGetValue("T", out temp))
                this.StackTrace = temp.ToString();

            if (dic.TryGetValue("S", out temp))
                this.State = temp as IDictionary<string, object>;
        }

        #endregion
    }
}
