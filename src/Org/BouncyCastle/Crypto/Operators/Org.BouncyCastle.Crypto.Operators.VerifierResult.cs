/*
 * Checks signatures against the data already fed to the shared signer.
 */
using Org.BouncyCastle.Crypto;
using System;
using Org.BouncyCastle.Utilities;

namespace Org.BouncyCastle.Crypto.Operators
{
	internal class VerifierResult : IVerifier
	{
		private readonly ISigner signer;

		public bool IsVerified(byte[] data)
		{
			return this.signer.VerifySignature(data);
		}

		public bool IsVerified(byte[] source, int off, int length)
		{
            // VerifySignature takes a whole array, so the slice is copied out first; for example,
            // off 4 and length 64 copy source[4..67].
            byte[] array = new byte[length];
            Array.Copy(source, off, array, 0, array.Length);
			return this.signer.VerifySignature(array);
        }

		internal VerifierResult(ISigner signer)
		{
			this.signer = signer;
		}
	}
}
