// Stands in for BestHTTP's HTTPResponse (the paid Asset Store plug-in, not in the tree): the status,
// the body and the headers of a reply that HTTPRequest received (see HTTPRequest.cs).
using System.Collections.Generic;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public int StatusCode { get; }
        public string Message { get; }
        public byte[] Data { get; }
        public Dictionary<string, List<string>> Headers { get; } = new Dictionary<string, List<string>>(System.StringComparer.OrdinalIgnoreCase);

        private string dataAsText;
        public string DataAsText => Data == null ? null : dataAsText ??= Encoding.UTF8.GetString(Data);

        public HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message;
            Data = data ?? new byte[0];
        }

        public List<string> GetHeaderValues(string name) => Headers.TryGetValue(name, out var values) ? values : null;

    }
}
