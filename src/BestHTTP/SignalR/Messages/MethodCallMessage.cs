using System;
using System.Collections.Generic;
using System.Collections;


namespace BestHTTP.SignalR.Messages
{
    public sealed class MethodCallMessage : IServerMessage
    {
        /// <summary>
        /// The name of the hub to execute.
        /// </summary>
        public string Hub { get; private set; }

        /// <summary>
        /// Method name to run on the given hub.
        /// </summary>
        public string Method { get; private set; }

        /// <summary>
        /// List of arguments converted to 'IJsonEncoder.DefaultEncoder' typeds.
        /// </summary>
        public object[] Arguments { get; private set; }

        /// <summary>
        /// Optional state sent along with the call.
        /// </summary>
        public IDictionary<string, object> State { get; private set; }

        void IServerMessage.Parse(object parsed)
        {
            IDictionary<string, object> json = parsed as IDictionary<string, object>;

            // Expects a dictionary with "H" and "M" keys; a missing key throws rather than leaving
            // the name null.
            this.Hub = json["H"].ToString();
            this.Method = json["M"].ToString();

            List<object> arguments = new List<object>();
            // "A" must be present and enumerable; each element is copied in order, so an empty
            // array yields zero arguments.
            foreach (object arg in json["A"] as IEnumerable)
                arguments.Add(arg);

            this.Arguments = arguments.ToArray();

            object state;
            // "S" is optional: when it is missing, or is not a string-keyed dictionary, State
            // stays null.
            if (json.TryGetValue("S", out state))
                this.State = state as IDictionary<string, object>;
        }

        MessageTypes IServerMessage.Type { get { return MessageTypes.MethodCall; } }
    }
}
