/*
 * Keeps HeaderValue entries in a list and finds one by key through a linear, case-sensitive
 * ordinal scan.
 */
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// A simple, List based, Key - Value implementation.
    /// </summary>
    public class KeyValuePairList
    {
        public List<HeaderValue> Values { get; protected set; }



        public bool TryGet(string key, out HeaderValue result)
        {
            result = null;

            // With duplicate keys the earliest entry in list order is returned; on no match result
            // stays null and false is returned.
            for (int i = 0; i < this.Values.Count; ++i)
                if (string.CompareOrdinal(this.Values[i].Key, key) == 0)
                {
                    result = this.Values[i];
                    return true;
                }

            return false;
        }
    }
}
