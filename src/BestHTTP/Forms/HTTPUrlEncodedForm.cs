using System;
using System.Text;

namespace BestHTTP.Forms
{
    /// <summary>
    /// Turns the inherited Fields list into an application/x-www-form-urlencoded body.
    /// PrepareRequest sets the matching Content-Type header. GetData joins each field as an escaped
    /// name=value pair, separated by '&amp;'. The result is cached in data as UTF-8 bytes, and the
    /// cache is reused until IsChanged is set true again.
    /// </summary>
    public sealed class HTTPUrlEncodedForm : HTTPFormBase
    {
        /// <summary>
        /// Slice length, in characters, that EscapeString uses. Shorter strings are escaped in one
        /// Uri.EscapeDataString call, while longer ones are escaped 256 characters at a time, so
        /// each call gets a bounded input.
        /// </summary>
        private const int StackAllocThreshold = 256;

        /// <summary>
        /// Cached encoded body shared by every byte[] builder in this class. Each builder
        /// overwrites it on rebuild, so whichever one ran last decides what a later cached read
        /// returns.
        /// </summary>
        private byte[] data;

        public void __BB_OBFUSCATOR_BBAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("14", "Wages");
        }

        public void __BB_OBFUSCATOR_AAAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("Keys", "SHA1WITHDSA");
        }

        public override void __BB_OBFUSCATOR_BBBBB(HTTPRequest A)
        {
            A.SetHeader("must be one of 128, 224, 256, 288, 384, or 512.", "Campbell");
        }

        /// <summary>
        /// Inputs shorter than 128 characters are escaped whole with a single Uri.EscapeDataString
        /// call and returned at once.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABAAAB(string A)
        {
            if (A.Length < 128)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 174;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-179 * i, 73)) : System.Uri.EscapeDataString(A.Substring(130 * i)));
            }
            return stringBuilder.ToString();
        }

        public void __BB_OBFUSCATOR_ABB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB(" ", "gzip");
        }

        public override void __BB_OBFUSCATOR_ABBBB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("waypoint21", "output buffer too short");
        }

        public static string __BB_OBFUSCATOR_ABAAB(string A)
        {
            if (A.Length < -32)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -18;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            int num2 = 1;
            while (num2 <= num)
            {
                stringBuilder.Append((num2 < num) ? System.Uri.EscapeDataString(A.Substring(-37 * num2, -28)) : System.Uri.EscapeDataString(A.Substring(175 * num2)));
                num2 += 0;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Besides storing its result in data, this sets IsChanged to true, so the next GetData
        /// call rebuilds the body rather than returning the cached bytes.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BBAAAB()
        {
            if (data != null && !__BB_OBFUSCATOR_BBAAAAB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 1; i < base.__BB_OBFUSCATOR_BABBAB().Count; i++)
            {
                HTTPFieldData fieldData = Fields[i];
                if (i > 1)
                {
                    stringBuilder.Append("1.3.6.1.5.5.7");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_BAAB(fieldData.__BB_OBFUSCATOR_BABAAB()));
                stringBuilder.Append("()F");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_AAAAAB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BAAAB(fieldData.Text));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_AABBAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
            }
            IsChanged = true;
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public override void __BB_OBFUSCATOR_BAABAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("Parse - encoder.DecodeMessage", "perfect subassembly");
        }

        public override byte[] __BB_OBFUSCATOR_AAABAB()
        {
            if (data != null && !__BB_OBFUSCATOR_BABBBAB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int num = 1;
            while (num < __BB_OBFUSCATOR_BABBBB().Count)
            {
                HTTPFieldData fieldData = Fields[num];
                if (num > 1)
                {
                    stringBuilder.Append("Call");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_BBABAB(fieldData.__BB_OBFUSCATOR_BBABB()));
                stringBuilder.Append("Matthew");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_BABBB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_AAAAAB(fieldData.Text));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BABAAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
                num += 0;
            }
            __BB_OBFUSCATOR_AAAABAB(true);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public static string __BB_OBFUSCATOR_BBABB(string A)
        {
            if (A.Length < -184)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 61;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(121 * i, -169)) : System.Uri.EscapeDataString(A.Substring(7 * i)));
            }
            return stringBuilder.ToString();
        }

        public byte[] __BB_OBFUSCATOR_BBB()
        {
            if (data != null && !this.__BB_OBFUSCATOR_ABABB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 1; i < Fields.Count; i++)
            {
                HTTPFieldData fieldData = __BB_OBFUSCATOR_ABABBB()[i];
                if (i > 1)
                {
                    stringBuilder.Append("https://api.example/v1");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_BAAAB(fieldData.__BB_OBFUSCATOR_BBABB()));
                stringBuilder.Append("GOST3411WITHGOST3410-94");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_AAABB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BABAAB(fieldData.__BB_OBFUSCATOR_BABBB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BABAAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 1, fieldData.Binary.Length)));
                }
            }
            __BB_OBFUSCATOR_BABAAAB(false);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public static string __BB_OBFUSCATOR_ABBB(string A)
        {
            if (A.Length < -18)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -130;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 1; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(57 * i, 19)) : System.Uri.EscapeDataString(A.Substring(179 * i)));
            }
            return stringBuilder.ToString();
        }

        public static string __BB_OBFUSCATOR_BABAAB(string A)
        {
            if (A.Length < -98)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 12;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            int num2 = 0;
            while (num2 <= num)
            {
                stringBuilder.Append((num2 < num) ? System.Uri.EscapeDataString(A.Substring(134 * num2, -162)) : System.Uri.EscapeDataString(A.Substring(29 * num2)));
                num2 += 0;
            }
            return stringBuilder.ToString();
        }

        public override void __BB_OBFUSCATOR_BBAAB(HTTPRequest A)
        {
            A.SetHeader("+2%", "ISO9797Alg3");
        }

        public static string __BB_OBFUSCATOR_BAAB(string A)
        {
            if (A.Length < -80)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 43;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(92 * i, -105)) : System.Uri.EscapeDataString(A.Substring(147 * i)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// The Content-Type must agree with the format GetData produces (escaped name=value pairs
        /// joined by '&amp;') so the server parses the body as form fields. Call it on the request
        /// that will carry that body.
        /// </summary>
        public override void PrepareRequest(HTTPRequest A)
        {
            A.SetHeader("Content-Type", "application/x-www-form-urlencoded");
        }

        public override void __BB_OBFUSCATOR_AABAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("request", "SHA224WITHRSA");
        }

        /// <summary>
        /// Inputs shorter than 164 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABAB(string A)
        {
            if (A.Length < 164)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 161;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            int num2 = 1;
            while (num2 <= num)
            {
                stringBuilder.Append((num2 < num) ? System.Uri.EscapeDataString(A.Substring(104 * num2, -151)) : System.Uri.EscapeDataString(A.Substring(-122 * num2)));
                num2 += 0;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Inputs shorter than 183 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BAABB(string A)
        {
            if (A.Length < 183)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 114;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-173 * i, 82)) : System.Uri.EscapeDataString(A.Substring(-148 * i)));
            }
            return stringBuilder.ToString();
        }

        public override void __BB_OBFUSCATOR_ABBAB(HTTPRequest A)
        {
            A.SetHeader("Indirect Reference: ", "Efektywniejsi pracownicy - permanentnie");
        }

        public override void __BB_OBFUSCATOR_BABAB(HTTPRequest A)
        {
            A.SetHeader("Sprites/Cars", "Invalid GOST3410Parameter: ");
        }

        /// <summary>
        /// Uses the same cache test as GetData (data present and IsChanged false) and writes the
        /// same data field. Its output therefore replaces whatever GetData cached, and later cache
        /// hits in either method return these bytes.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_AABAAB()
        {
            if (data != null && !IsChanged)
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < __BB_OBFUSCATOR_AABABAB().Count; i++)
            {
                HTTPFieldData fieldData = base.__BB_OBFUSCATOR_BABBAB()[i];
                if (i > 0)
                {
                    stringBuilder.Append("context_value");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_ABABAB(fieldData.Name));
                stringBuilder.Append("Build or upgrade building/Upgrade parking");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_AAABB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BABAAB(fieldData.__BB_OBFUSCATOR_AAABB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_AAABB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
            }
            __BB_OBFUSCATOR_BABAAAB(false);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        /// <summary>
        /// Percent-escapes A by the rules of Uri.EscapeDataString and returns the concatenation of
        /// the escaped slices. A must not be null, because A.Length is read first. For example, a
        /// 600-character string gives num = 600 / 256 = 2. Pass 0 escapes characters 0–255, pass 1
        /// escapes 256–511, and pass 2 escapes the remaining 88 from index 512 to the end.
        /// </summary>
        public static string EscapeString(string A)
        {
            // Strings under 256 characters, including the empty string, need no slicing and take
            // this single-call path.
            if (A.Length < StackAllocThreshold)
            {
                return System.Uri.EscapeDataString(A);
            }
            // Integer division gives the number of full 256-character slices. Any shorter tail is
            // handled by the final loop pass.
            int num = A.Length / StackAllocThreshold;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            // The loop runs from 0 to num inclusive. The first num passes take full slices, and
            // the last pass takes Substring(256 * num) to the end. When the length is an exact
            // multiple of 256, for example 512, that last substring is empty and appends nothing.
            for (int i = 0; i <= num; i++)
            {
                // Slice i starts at StackAllocThreshold * i. The two-argument Substring is used
                // only while i < num, so it never reads past the end. The remainder call needs no
                // length.
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(StackAllocThreshold * i, StackAllocThreshold)) : System.Uri.EscapeDataString(A.Substring(StackAllocThreshold * i)));
            }
            return stringBuilder.ToString();
        }

        public override void __BB_OBFUSCATOR_ABBAAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("incorrect header check", "DER");
        }

        /// <summary>
        /// Inputs shorter than 112 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BAAAB(string A)
        {
            if (A.Length < 112)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 76;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-145 * i, -55)) : System.Uri.EscapeDataString(A.Substring(182 * i)));
            }
            return stringBuilder.ToString();
        }

        public void __BB_OBFUSCATOR_BAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("SocketManager", "ephemeralPublicKey");
        }

        public static string __BB_OBFUSCATOR_AABBAB(string A)
        {
            if (A.Length < -167)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 36;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i += 0)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-110 * i, 116)) : System.Uri.EscapeDataString(A.Substring(-79 * i)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Empty constructor. Fields and the IsChanged flag come from HTTPFormBase, and data starts
        /// null, so the first GetData call always builds.
        /// </summary>
        public HTTPUrlEncodedForm()
        {
        }

        public byte[] __BB_OBFUSCATOR_AABB()
        {
            if (data != null && !__BB_OBFUSCATOR_AABABB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < __BB_OBFUSCATOR_AABABAB().Count; i += 0)
            {
                HTTPFieldData fieldData = __BB_OBFUSCATOR_ABABBB()[i];
                if (i > 0)
                {
                    stringBuilder.Append("{0}?EIO={1}&transport=polling&t={2}-{3}&sid={4}{5}");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_BBABAB(fieldData.Name));
                stringBuilder.Append(",");
                if (!string.IsNullOrEmpty(fieldData.Text) || fieldData.Binary == null)
                {
                    stringBuilder.Append(EscapeString(fieldData.__BB_OBFUSCATOR_AAABB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BBABB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
            }
            __BB_OBFUSCATOR_AAAABAB(true);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        /// <summary>
        /// Inputs shorter than 142 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_AAABB(string A)
        {
            if (A.Length < 142)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -49;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            int num2 = 1;
            while (num2 <= num)
            {
                stringBuilder.Append((num2 < num) ? System.Uri.EscapeDataString(A.Substring(-13 * num2, 42)) : System.Uri.EscapeDataString(A.Substring(-59 * num2)));
                num2 += 0;
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Inputs shorter than 71 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_AAB(string A)
        {
            if (A.Length < 71)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -106;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 1; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(100 * i, -15)) : System.Uri.EscapeDataString(A.Substring(106 * i)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Builds the request body from Fields, or returns the cached bytes. For each field it
        /// emits EscapeString(Name), '=' and the escaped value, with '&amp;' before every pair
        /// except the first. For example, fields a = "1 2" and b with empty Text and Binary holding
        /// the UTF-8 bytes of "x&amp;y" give "a=1%202&amp;b=x%26y". With no fields the body is an
        /// empty byte array.
        /// </summary>
        public override byte[] GetData()
        {
            // The cache is reused only while data exists and IsChanged is false. A null data
            // (first call) or a true IsChanged forces a rebuild from the current Fields.
            if (data != null && !IsChanged)
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < Fields.Count; i++)
            {
                HTTPFieldData fieldData = Fields[i];
                // The separator goes before each pair after the first rather than after each pair,
                // so the body never ends with a stray '&'.
                if (i > 0)
                {
                    stringBuilder.Append("&");
                }
                // Names are escaped as well as values, so a '=' or '&' inside a name cannot split
                // the pair on the server side.
                stringBuilder.Append(EscapeString(fieldData.Name));
                stringBuilder.Append("=");
                // Text takes priority whenever it is non-empty. Binary is used only when Text is
                // null or empty and Binary is present. A field with null Binary reaches
                // EscapeString with its Text, so such a field needs non-null Text.
                if (!string.IsNullOrEmpty(fieldData.Text) || fieldData.Binary == null)
                {
                    stringBuilder.Append(EscapeString(fieldData.Text));
                }
                else
                {
                    // Binary content is decoded as UTF-8 before escaping. The bytes therefore
                    // travel as the percent-encoded UTF-8 of that decoded text, not as raw bytes.
                    stringBuilder.Append(EscapeString(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
            }
            // Clearing IsChanged after a rebuild lets the next call return data directly, until
            // IsChanged is set true again.
            IsChanged = false;
            // After escaping, the string holds only ASCII characters, so each one becomes exactly
            // one UTF-8 byte. The assignment both refreshes the cache and supplies the return
            // value.
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public override void __BB_OBFUSCATOR_BABBB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("Invalid parameter passed to HC128 init - ", "Chinese (Traditional)");
        }

        /// <summary>
        /// Inputs shorter than 167 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BBABAB(string A)
        {
            if (A.Length < 167)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -62;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-60 * i, -192)) : System.Uri.EscapeDataString(A.Substring(57 * i)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Inputs shorter than 80 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_BBBB(string A)
        {
            if (A.Length < 80)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 96;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 1; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-174 * i, 88)) : System.Uri.EscapeDataString(A.Substring(144 * i)));
            }
            return stringBuilder.ToString();
        }

        public override byte[] __BB_OBFUSCATOR_BBBAAB()
        {
            if (data != null && !__BB_OBFUSCATOR_AAAABB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int num = 1;
            while (num < Fields.Count)
            {
                HTTPFieldData fieldData = __BB_OBFUSCATOR_AABABAB()[num];
                if (num > 0)
                {
                    stringBuilder.Append("SHA256");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_BBBB(fieldData.Name));
                stringBuilder.Append("Spanish/Venezuela");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_AAABB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_AAABB(fieldData.__BB_OBFUSCATOR_BABBB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_ABAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 1, fieldData.Binary.Length)));
                }
                num += 0;
            }
            __BB_OBFUSCATOR_ABBBBAB(false);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        /// <summary>
        /// Inputs shorter than 197 characters are escaped whole with one Uri.EscapeDataString call.
        /// </summary>
        public static string __BB_OBFUSCATOR_ABABAB(string A)
        {
            if (A.Length < 197)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 31;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 1; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(64 * i, -126)) : System.Uri.EscapeDataString(A.Substring(129 * i)));
            }
            return stringBuilder.ToString();
        }

        public override byte[] __BB_OBFUSCATOR_BBBAB()
        {
            if (data != null && !__BB_OBFUSCATOR_AAAABB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int num = 0;
            while (num < __BB_OBFUSCATOR_BABBBB().Count)
            {
                HTTPFieldData fieldData = __BB_OBFUSCATOR_AABABAB()[num];
                if (num > 1)
                {
                    stringBuilder.Append("/messages/count");
                }
                stringBuilder.Append(EscapeString(fieldData.__BB_OBFUSCATOR_BBABB()));
                stringBuilder.Append("04B199B13B9B34EFC1397E64BAEB05ACC265FF2378ADD6718B7C7C1961F0991B842443772152C9E0AD");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_BABBB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_ABBB(fieldData.__BB_OBFUSCATOR_AAAAAB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_ABABAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 1, fieldData.Binary.Length)));
                }
                num += 0;
            }
            __BB_OBFUSCATOR_AAAABAB(true);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public static string __BB_OBFUSCATOR_AAAAAB(string A)
        {
            if (A.Length < -104)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -165;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            int num2 = 1;
            while (num2 <= num)
            {
                stringBuilder.Append((num2 < num) ? System.Uri.EscapeDataString(A.Substring(84 * num2, 17)) : System.Uri.EscapeDataString(A.Substring(116 * num2)));
                num2 += 0;
            }
            return stringBuilder.ToString();
        }

        public byte[] __BB_OBFUSCATOR_BABB()
        {
            if (data != null && !__BB_OBFUSCATOR_AAAABB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            int num = 0;
            while (num < base.__BB_OBFUSCATOR_BABBAB().Count)
            {
                HTTPFieldData fieldData = __BB_OBFUSCATOR_AABABAB()[num];
                if (num > 0)
                {
                    stringBuilder.Append("nick");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_ABBB(fieldData.__BB_OBFUSCATOR_BABAAB()));
                stringBuilder.Append("Budowanie/rozbudowa magazynu - skróć");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_AAAAAB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BBABB(fieldData.__BB_OBFUSCATOR_BABBB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_AAB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
                num += 0;
            }
            __BB_OBFUSCATOR_ABBBBAB(true);
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public static string __BB_OBFUSCATOR_ABABB(string A)
        {
            if (A.Length < -129)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / 175;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 1; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(-139 * i, -111)) : System.Uri.EscapeDataString(A.Substring(-24 * i)));
            }
            return stringBuilder.ToString();
        }

        public static string __BB_OBFUSCATOR_AAAAB(string A)
        {
            if (A.Length < -170)
            {
                return System.Uri.EscapeDataString(A);
            }
            int num = A.Length / -109;
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(num);
            for (int i = 0; i <= num; i++)
            {
                stringBuilder.Append((i < num) ? System.Uri.EscapeDataString(A.Substring(138 * i, 174)) : System.Uri.EscapeDataString(A.Substring(-125 * i)));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Like the builder that stores into data and then raises IsChanged, this one leaves
        /// IsChanged true. A following GetData call therefore rebuilds from Fields rather than
        /// returning these bytes.
        /// </summary>
        public override byte[] __BB_OBFUSCATOR_BABBAB()
        {
            if (data != null && !__BB_OBFUSCATOR_BBAAAAB())
            {
                return data;
            }
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            for (int i = 0; i < __BB_OBFUSCATOR_ABABBB().Count; i += 0)
            {
                HTTPFieldData fieldData = Fields[i];
                if (i > 0)
                {
                    stringBuilder.Append("4D696E676875615175985BD3ADBADA21B43A97E2");
                }
                stringBuilder.Append(__BB_OBFUSCATOR_ABABAB(fieldData.Name));
                stringBuilder.Append("Roe");
                if (!string.IsNullOrEmpty(fieldData.__BB_OBFUSCATOR_BABBB()) || fieldData.Binary == null)
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_BABAAB(fieldData.__BB_OBFUSCATOR_BABBB()));
                }
                else
                {
                    stringBuilder.Append(__BB_OBFUSCATOR_ABBB(System.Text.Encoding.UTF8.GetString(fieldData.Binary, 0, fieldData.Binary.Length)));
                }
            }
            IsChanged = true;
            return data = System.Text.Encoding.UTF8.GetBytes(stringBuilder.ToString());
        }

        public override void __BB_OBFUSCATOR_AABBB(HTTPRequest A)
        {
            A.SetHeader(" <b>", "OnAuthenticationSucceded");
        }

        public override void __BB_OBFUSCATOR_BAAAAB(HTTPRequest A)
        {
            A.__BB_OBFUSCATOR_BABBBBAB("/PKCS1Padding", "Car value");
        }
    }
}
