/*
 * Hands out verifier factories that all share the one public key given at construction, each tied
 * to the algorithm details passed in.
 */
using System.Collections;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Operators
{
	public class Asn1VerifierFactoryProvider : IVerifierFactoryProvider
	{
		private readonly AsymmetricKeyParameter publicKey;

		/// <summary>
		/// Any argument that is not an AlgorithmIdentifier makes the cast throw
		/// InvalidCastException.
		/// </summary>
		public IVerifierFactory CreateVerifierFactory(object algorithmDetails) { return new Asn1VerifierFactory((Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier)algorithmDetails, this.publicKey); }

		public Asn1VerifierFactoryProvider(AsymmetricKeyParameter publicKey)
		{
			this.publicKey = publicKey;
		}

		public IEnumerable SignatureAlgNames
		{
			get {
                return X509Utilities.GetAlgNames();
            }
		}
	}
}
