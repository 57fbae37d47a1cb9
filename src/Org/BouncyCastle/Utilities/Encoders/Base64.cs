/*
 * Wraps System.Convert's Base64 routines so callers can get encoded text as a string or as ASCII
 * bytes, decode from either form, or write the result to a stream. The other Encode overloads all
 * lead into the offset/length Encode, and each stream overload writes the whole buffer and returns
 * its byte count.
 */
namespace Org.BouncyCastle.Utilities.Encoders
{
    public sealed class Base64
    {
        public static byte[] Encode(byte[] A, int B, int AB) { string a = System.Convert.ToBase64String(A, B, AB); return Strings.ToAsciiByteArray(a); }
        public static string ToBase64String(byte[] A, int B, int AB) { return System.Convert.ToBase64String(A, B, AB); }
        public static string ToBase64String(byte[] A) { return System.Convert.ToBase64String(A, 0, A.Length); }
        public static int Encode(byte[] A, int B, int AB, System.IO.Stream BB) { byte[] a = Encode(A, B, AB); BB.Write(a, 0, a.Length); return a.Length; }
        public static byte[] Decode(byte[] A) { string a = Strings.FromAsciiByteArray(A); return System.Convert.FromBase64String(a); }
        public static int Encode(byte[] A, System.IO.Stream B) { byte[] a = Encode(A); B.Write(a, 0, a.Length); return a.Length; }
        public static byte[] Encode(byte[] A) { return Encode(A, 0, A.Length); }
        /// <summary>
        /// The private constructor blocks instantiation, since every member is static.
        /// </summary>
        private Base64()
        {
        }
        public static int Decode(string A, System.IO.Stream B) { byte[] a = Decode(A); B.Write(a, 0, a.Length); return a.Length; }
        public static byte[] Decode(string A) { return System.Convert.FromBase64String(A); }
    }
}
