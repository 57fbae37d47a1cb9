using System;

namespace BestHTTP.SocketIO
{
    public sealed class Error
    {
        /// <summary>
        /// Error code.
        /// </summary>
        public SocketIOErrors Code { get; private set; }
        /// <summary>
        /// Error message
        /// </summary>
        public string Message { get; private set; }

        public Error(SocketIOErrors code, string msg)
        {
            this.Code = code;
            this.Message = msg;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // The message is wrapped in quotes so an empty or space-padded message stays visible
            // in logs; a null message prints as empty quotes.
            return String.Format("Code: {0} Message: \"{1}\"", Code.ToString(), Message);
        }
    }
}
