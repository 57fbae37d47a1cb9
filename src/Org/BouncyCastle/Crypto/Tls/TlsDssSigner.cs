/*
 * Specializes the DSA-based TLS signer for DSA keys by supplying the DSA algorithm code, a DSA
 * engine over the requested hash, and a key-type check.
 */
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;

namespace Org.BouncyCastle.Crypto.Tls
{
    /// <summary>TlsSigner implementation for DSS.</summary>
    public class TlsDssSigner
        : TlsDsaSigner
    {
        protected override byte SignatureAlgorithm
        {
            get { return Tls.SignatureAlgorithm.dsa; }
        }

        protected override IDsa CreateDsaImpl(byte cryptoHashAlgorithm)
        {
            // The nonce k is derived deterministically from the key and message hash through HMAC,
            // so signing draws no random input.
            return new DsaSigner(new HMacDsaKCalculator(TlsUtilities.CreateHash(cryptoHashAlgorithm)));
        }

        public override bool IsValidPublicKey(AsymmetricKeyParameter publicKey)
        {
            // Rejects every key that is not a DSA public key.
            return publicKey is DsaPublicKeyParameters;
        }
    }
}
