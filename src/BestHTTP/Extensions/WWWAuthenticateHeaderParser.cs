/*
 * Splits a WWW-Authenticate header into HeaderValue entries, the auth scheme first and then one
 * entry per parameter name with its possibly quoted value, and stores them as Values.
 */
using System.Collections.Generic;

namespace BestHTTP.Extensions
{
    /// <summary>
    /// Simple parser for the WWW-Authenticate header.
    /// </summary>
    public sealed class WWWAuthenticateHeaderParser : KeyValuePairList
    {
        public WWWAuthenticateHeaderParser(string header)
        {
            this.Values = ParseQuotedHeader(header);
        }

        // auth-scheme    = token
        // auth-param     = token BWS "=" BWS ( token / quoted-string )
        private List<HeaderValue> ParseQuotedHeader(string header)
        {
            List<HeaderValue> result = new List<HeaderValue>();

            // A null header yields an empty list.
            if (header != null)
            {
                int idx = 0;

                // The scheme is read while characters are neither whitespace nor control, then
                // trimmed and lowercased, so "Digest realm=x" gives "digest".
                var authScheme = Extensions.TrimAndLower(header.Read(ref idx, (char ch) => !char.IsWhiteSpace(ch) && !char.IsControl(ch)));

                result.Add(new HeaderValue(authScheme));

                // Each read helper advances idx, so the loop ends once the parameters have
                // consumed the header.
                while (idx < header.Length)
                {
                    var authParam = Extensions.TrimAndLower(header.Read(ref idx, '='));
                    HeaderValue paramValue = new HeaderValue(authParam);

                    Extensions.SkipWhiteSpace(header, ref idx);
                    paramValue.Value = Extensions.ReadPossibleQuotedText(header, ref idx);

                    result.Add(paramValue);
                }
            }

            return result;
        }
    }
}
