// Stands in for BestHTTP's BestHTTP.Extensions helpers (the paid Asset Store plug-in; not in the
// tree) that the in-tree HeartbeatManager, KeyValuePairList and WWWAuthenticateHeaderParser use:
// IHeartbeat, HeaderValue and the string readers of the Extensions class.
using System;

namespace BestHTTP.Extensions
{
    /// <summary>Something that HeartbeatManager calls on each update with the time passed.</summary>
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }

    /// <summary>One key and its optional value of a parsed header.</summary>
    public sealed class HeaderValue
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public HeaderValue(string key)
        {
            this.Key = key;
        }
    }

    public static class Extensions
    {
        /// <summary>Drops white space and control characters and lowers the rest.</summary>
        public static string TrimAndLower(this string str)
        {
            if (str == null)
                return null;
            char[] buffer = new char[str.Length];
            int length = 0;
            for (int i = 0; i < str.Length; ++i)
            {
                char ch = str[i];
                if (!char.IsWhiteSpace(ch) && !char.IsControl(ch))
                    buffer[length++] = char.ToLowerInvariant(ch);
            }
            return new string(buffer, 0, length);
        }

        /// <summary>Reads from pos (after white space) up to the block character, and steps over it.</summary>
        public static string Read(this string str, ref int pos, char block, bool needResult = true)
        {
            return str.Read(ref pos, (ch) => ch != block, needResult);
        }

        /// <summary>Reads from pos (after white space) while block holds, and steps over the character that ended it.</summary>
        public static string Read(this string str, ref int pos, Func<char, bool> block, bool needResult = true)
        {
            if (pos >= str.Length)
                return string.Empty;
            str.SkipWhiteSpace(ref pos);
            int startPos = pos;
            while (pos < str.Length && block(str[pos]))
                pos++;
            string result = needResult ? str.Substring(startPos, pos - startPos) : null;
            pos++;
            return result;
        }

        public static void SkipWhiteSpace(this string str, ref int pos)
        {
            while (pos < str.Length && char.IsWhiteSpace(str[pos]))
                pos++;
        }

        /// <summary>Reads a "quoted" value up to its closing quote and the next ',', or a plain one up to ',' or ';'.</summary>
        public static string ReadPossibleQuotedText(this string str, ref int pos)
        {
            string result = string.Empty;
            if (str == null)
                return result;
            if (pos < str.Length && str[pos] == '"')
            {
                str.Read(ref pos, '"', false);
                result = str.Read(ref pos, '"');
                str.Read(ref pos, ',', false);
            }
            else
            {
                result = str.Read(ref pos, (ch) => ch != ',' && ch != ';');
            }
            return result;
        }
    }
}
