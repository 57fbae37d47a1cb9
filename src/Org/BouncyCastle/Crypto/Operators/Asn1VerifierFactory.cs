/*
 * Produces signature-verifying calculators for one algorithm identifier and public key. The string
 * constructor maps the name to an object identifier and then to an algorithm identifier.
 * CreateCalculator resolves a signer from that identifier's signature name, readies it with the
 * key, and wraps it.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.IO;
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Operators
{
  public class Asn1VerifierFactory
    : IVerifierFactory    
  {
    private readonly AlgorithmIdentifier _algID;
    private readonly AsymmetricKeyParameter _publicKey;

    public Asn1VerifierFactory(AlgorithmIdentifier algorithm, AsymmetricKeyParameter publicKey)
    {
      this._publicKey = publicKey;
      this._algID = algorithm;
    }

    public Asn1VerifierFactory(string algorithm, AsymmetricKeyParameter publicKey)
    {
      DerObjectIdentifier sigOID = X509Utilities.GetAlgorithmOid(algorithm);

      this._publicKey = publicKey;
      this._algID = X509Utilities.GetSigAlgID(sigOID, algorithm);
    }

    public object AlgorithmDetails => this._algID;

    public IStreamCalculator CreateCalculator()
    {
      ISigner sig = SignerUtilities.GetSigner(X509Utilities.GetSignatureName(this._algID));
      // Passing false puts the signer in verify mode rather than sign mode.
      sig.Init(false, this._publicKey);

      return new VerifierCalculator(sig);
    }
  }
}
