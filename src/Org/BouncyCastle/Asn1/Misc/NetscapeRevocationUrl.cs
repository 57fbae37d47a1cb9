/*
 * Holds an IA5 text value as its own type deriving from DerIA5String, so encoding and every other
 * inherited behaviour come from the base class unchanged. The single constructor takes an existing
 * DerIA5String and hands only its text to the base, not the object itself. Every other member
 * reads that stored text back through GetString and places a fixed literal in front of it. Nothing
 * else is stored, so the members share no state and need no particular call order.
 */
namespace Org.BouncyCastle.Asn1.Misc
{
    /// <summary>
    /// Adds no fields; the value lives entirely in the inherited DerIA5String state.
    /// </summary>
    public class NetscapeRevocationUrl
        : DerIA5String
    {
        /// <summary>
        /// Builds its result as a constant prefix followed by the stored text, so a stored value of
        /// abc returns the literal with abc appended; the members of this shape below work the same
        /// way with their own literals.
        /// </summary>
        public string __BB_OBFUSCATOR_ABAAB() { return "unknown object in factory: " + GetString(); }
        public string __BB_OBFUSCATOR_AABB() { return "output buffer too short" + GetString(); }
        /// <summary>
        /// Marked virtual, so a subclass may replace the result; the non-virtual members beside it
        /// always return prefix plus text.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_BAB() { return "Porter" + GetString(); }
        public virtual string __BB_OBFUSCATOR_ABAB() { return "sect571k1" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AAB() { return ".9" + GetString(); }
        public string __BB_OBFUSCATOR_AABAB() { return "ISO9797ALG3" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AB() { return "Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}" + GetString(); }
        public string __BB_OBFUSCATOR_BABAB() { return "obj" + GetString(); }
        public string __BB_OBFUSCATOR_BABBB() { return "hr" + GetString(); }
        public virtual string __BB_OBFUSCATOR_ABB() { return "isb_Register" + GetString(); }
        public string __BB_OBFUSCATOR_AAABB() { return "1.2.840.113549.1.12.1.2" + GetString(); }
        public string __BB_OBFUSCATOR_BBAAB() { return "Bonus do zarobków na 4h" + GetString(); }
        public string __BB_OBFUSCATOR_AAAAAB() { return "{0}:{1}:{2}" + GetString(); }
        public string __BB_OBFUSCATOR_AAAAB() { return "." + GetString(); }
        public string __BB_OBFUSCATOR_BAABB() { return "SHA-512withRSAandMGF1" + GetString(); }
        public string __BB_OBFUSCATOR_ABAAAB() { return "SHA-224withRSAandMGF1" + GetString(); }
        /// <summary>
        /// Prefixes the type name so printed values can be told apart from a plain DerIA5String;
        /// the text follows unquoted.
        /// </summary>
        public override string ToString() { return "NetscapeRevocationUrl: " + GetString(); }
        public string __BB_OBFUSCATOR_BBBAB() { return ".4" + GetString(); }
        public string __BB_OBFUSCATOR_BBABB() { return "2.5.4.46" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BBB() { return "truncated BIT STRING detected" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BB() { return "Z" + GetString(); }
        public string __BB_OBFUSCATOR_AABBB() { return "[ln]" + GetString(); }
        public string __BB_OBFUSCATOR_ABBBB() { return "[i2category]" + GetString(); }
        public string __BB_OBFUSCATOR_BBBBB() { return "SHA-256withRSAandMGF1" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BAAB() { return "keep-alive" + GetString(); }
        //
        // Constructor
        //

        public NetscapeRevocationUrl(
            DerIA5String str)
            : base(str.GetString())
        {
        }
        public string __BB_OBFUSCATOR_ABABB() { return "Konserwator" + GetString(); }
        public string __BB_OBFUSCATOR_BAAAB() { return "}(\\s+|$)" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AAAB() { return "pad block corrupted" + GetString(); }

        public string __BB_OBFUSCATOR_BBAB() { return "ECDSAWITHSHA-512" + GetString(); }
        public string __BB_OBFUSCATOR_ABBB() { return "advertisingDuration must be positive" + GetString(); }
        public string __BB_OBFUSCATOR_BAAAAB() { return " is NOT available" + GetString(); }
        public string __BB_OBFUSCATOR_ABBAB() { return "\\b" + GetString(); }
        public string __BB_OBFUSCATOR_BBBB() { return "obj" + GetString(); }
        public string __BB_OBFUSCATOR_BBAAAB() { return "publicKey" + GetString(); }
        public string __BB_OBFUSCATOR_BABB() { return "[*]" + GetString(); }
    }
}
