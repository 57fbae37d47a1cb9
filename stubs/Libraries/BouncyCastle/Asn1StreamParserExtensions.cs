// Stands in for BouncyCastle's internal Asn1StreamParser.ReadVector, which the in-tree
// BerSetParser calls: reads the parser's remaining objects into a vector.
namespace Org.BouncyCastle.Asn1
{
    internal static class Asn1StreamParserExtensions
    {
        internal static Asn1EncodableVector ReadVector(this Asn1StreamParser parser)
        {
            Asn1EncodableVector v = new Asn1EncodableVector();
            IAsn1Convertible obj;
            while ((obj = parser.ReadObject()) != null)
                v.Add(obj.ToAsn1Object());
            return v;
        }
    }
}
