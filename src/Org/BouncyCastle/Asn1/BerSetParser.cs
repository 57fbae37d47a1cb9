/*
 * Exposes a BER-encoded SET through one shared stream parser, read either element by element or
 * whole as a BerSet.
 */
namespace Org.BouncyCastle.Asn1
{
	public class BerSetParser : Asn1SetParser
	{
		private readonly Asn1StreamParser _parser;
		public Asn1Object ToAsn1Object()
		{
			return new BerSet(_parser.ReadVector());
		}
		public IAsn1Convertible ReadObject()
		{
			return _parser.ReadObject();
		}
		internal BerSetParser(Asn1StreamParser parser)
		{
			this._parser = parser;
		}
	}
}
