// Stands in for BestHTTP's BestHTTP.JSON.Json (the paid Asset Store plug-in; not in the tree),
// which the in-tree RawJsonForm uses to encode its fields: it forwards to Newtonsoft.Json.
using Newtonsoft.Json;

namespace BestHTTP.JSON
{
    public static class Json
    {
        public static string Encode(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
