/*
 * BerBitString is a bit-string value whose encode methods each choose an output path by the
 * runtime type of the stream passed in. When the stream is an Asn1OutputStream or a
 * BerOutputStream (or a subclass of either), the method writes directly through one of the
 * stream's WriteEncoded variants. Otherwise it hands the stream to a method inherited from
 * DerBitString. The direct writes take three arguments: a small integer constant that differs from
 * method to method, the inherited padBits narrowed to a byte, and the inherited data array.
 */
using Org.BouncyCastle.Asn1.Utilities;

namespace Org.BouncyCastle.Asn1
{
    /// <summary>
    /// Every constructor only forwards to the matching DerBitString constructor, so padBits and
    /// data are set entirely by the base class.
    /// </summary>
    public class BerBitString : DerBitString
    {
        /// <summary>
        /// Overrides a base encode method, so a call made through a DerBitString reference on a
        /// BerBitString instance runs this type test instead of the base logic.
        /// </summary>
        internal override void EncodeAlt1(DerOutputStream derOut)
        {
            // The `is` test is false for a null stream, so null goes to the base branch.
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                // The (byte) cast keeps only the low eight bits in an unchecked context. For
                // example, padBits 3 is written as 3, while 259 would also be written as 3.
                derOut.WriteEncodedAlt1(7, (byte)padBits, data);
            }
            else
            {
                // The fallback here is EncodeAlt8, not the base EncodeAlt1 that this method
                // replaces.
                base.EncodeAlt8(derOut);
            }
        }
        /// <summary>
        /// Methods declared virtual here are new to this class, so subclasses can replace them.
        /// EncodeAlt10 and EncodeAlt12 make the same direct call with the same constant and differ
        /// only in their fallback.
        /// </summary>
        internal virtual void EncodeAlt10(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt1(5, (byte)padBits, data);
            }
            else
            {
                base.Encode(derOut);
            }
        }
        internal virtual void EncodeAlt11(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt1(1, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt8(derOut);
            }
        }
        /// <summary>
        /// The plain Encode override follows the same two-way branch as the numbered variants.
        /// </summary>
        internal override void Encode(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncoded(3, (byte)padBits, data);
            }
            else
            {
                // Delegating to base.Encode leaves the non-matching stream to DerBitString's own
                // Encode.
                base.Encode(derOut);
            }
        }
        /// <summary>
        /// Passes the byte array to the base constructor without touching padBits here.
        /// </summary>
        public BerBitString(byte[] data)
            : base(data)
        {
        }
        internal virtual void EncodeAlt12(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt1(5, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt2(derOut);
            }
        }
        internal virtual void EncodeAlt13(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt2(2, (byte)padBits, data);
            }
            else
            {
                base.Encode(derOut);
            }
        }
        internal virtual void EncodeAlt14(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt3(4, (byte)padBits, data);
            }
            else
            {
                base.Encode(derOut);
            }
        }
        /// <summary>
        /// Builds the value from an int through the base constructor. How the int becomes bits is
        /// decided there.
        /// </summary>
        public BerBitString(int value)
            : base(value)
        {
        }
        internal virtual void EncodeAlt15(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt4(5, (byte)padBits, data);
            }
            else
            {
                base.Encode(derOut);
            }
        }
        /// <summary>
        /// EncodeAlt2 is overridden here, yet the fallbacks in EncodeAlt3, EncodeAlt4, EncodeAlt12
        /// and EncodeAlt16 call base.EncodeAlt2. Those calls reach the DerBitString version and
        /// skip this override.
        /// </summary>
        internal override void EncodeAlt2(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt5(3, (byte)padBits, data);
            }
            else
            {
                base.Encode(derOut);
            }
        }
        internal override void EncodeAlt3(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt2(7, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt2(derOut);
            }
        }
        internal override void EncodeAlt4(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt3(1, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt2(derOut);
            }
        }
        /// <summary>
        /// Takes an Asn1Encodable and lets the base constructor derive data and padBits from it.
        /// </summary>
        public BerBitString(Asn1Encodable obj)
            : base(obj)
        {
        }
        /// <summary>
        /// Falls back to base.EncodeAlt9 even though the method being overridden is EncodeAlt5.
        /// </summary>
        internal override void EncodeAlt5(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt2(8, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt9(derOut);
            }
        }
        internal virtual void EncodeAlt16(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt2(5, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt2(derOut);
            }
        }
        internal virtual void EncodeAlt17(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt6(6, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt8(derOut);
            }
        }
        internal virtual void EncodeAlt18(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt3(0, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt9(derOut);
            }
        }
        /// <summary>
        /// The only constructor that sets padBits explicitly. Any range check on it belongs to the
        /// base constructor.
        /// </summary>
        public BerBitString(byte[] data, int padBits)
            : base(data, padBits)
        {
        }
        internal override void EncodeAlt6(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt3(4, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt8(derOut);
            }
        }
        internal virtual void EncodeAlt19(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt6(7, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt8(derOut);
            }
        }
        internal virtual void EncodeAlt20(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncodedAlt7(2, (byte)padBits, data);
            }
            else
            {
                base.EncodeAlt8(derOut);
            }
        }
        /// <summary>
        /// Uses plain WriteEncoded, like Encode, but with a different first constant and a
        /// base.EncodeAlt9 fallback.
        /// </summary>
        internal override void EncodeAlt7(DerOutputStream derOut)
        {
            if (derOut is Asn1OutputStream || derOut is BerOutputStream)
            {
                derOut.WriteEncoded(8, (byte)padBits, data);
            }
            else
            {
                // The final fallback, like every other non-matching branch in this class, passes
                // derOut through unchanged.
                base.EncodeAlt9(derOut);
            }
        }
    }
}
