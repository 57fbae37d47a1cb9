/*
 * Routes bytes written to Stream into the signer through a SignerBucket, and GetResult wraps that
 * same signer, so verification covers everything written beforehand.
 */
using Org.BouncyCastle.Crypto;
using System.IO;

namespace Org.BouncyCastle.Crypto.Operators
{
	internal class VerifierCalculator : IStreamCalculator
	{
		private readonly ISigner signer;
		private readonly Stream stream;

		public Stream Stream
		{
			get {
				return stream;
			}
		}

		internal VerifierCalculator(ISigner signer)
		{
			this.signer = signer;
			stream = new SignerBucket(signer);
		}

		public object GetResult()
		{
			return new VerifierResult(signer);
		}
	}
}
