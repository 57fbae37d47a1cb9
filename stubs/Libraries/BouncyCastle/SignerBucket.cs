// Stands in for BouncyCastle's internal Org.BouncyCastle.Crypto.Operators.SignerBucket: the stream
// that feeds every byte written to it into a signer, for the in-tree VerifierCalculator.
using Org.BouncyCastle.Crypto.IO;

namespace Org.BouncyCastle.Crypto.Operators
{
    internal class SignerBucket : SignerSink
    {
        internal SignerBucket(ISigner signer) : base(signer)
        {
        }
    }
}
