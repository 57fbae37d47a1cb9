// Stands in for BouncyCastle's internal Org.BouncyCastle.Crypto.Operators.X509Utilities (internal in
// the Portable.BouncyCastle package): maps signature algorithm names to OIDs and back, for the
// in-tree Asn1VerifierFactory and Asn1VerifierFactoryProvider.
using System;
using System.Collections;
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;

namespace Org.BouncyCastle.Crypto.Operators
{
    internal static class X509Utilities
    {
        private static readonly Dictionary<string, DerObjectIdentifier> algorithms = new Dictionary<string, DerObjectIdentifier>(StringComparer.OrdinalIgnoreCase)
        {
            { "MD5WITHRSA", PkcsObjectIdentifiers.MD5WithRsaEncryption },
            { "SHA1WITHRSA", PkcsObjectIdentifiers.Sha1WithRsaEncryption },
            { "SHA224WITHRSA", PkcsObjectIdentifiers.Sha224WithRsaEncryption },
            { "SHA256WITHRSA", PkcsObjectIdentifiers.Sha256WithRsaEncryption },
            { "SHA384WITHRSA", PkcsObjectIdentifiers.Sha384WithRsaEncryption },
            { "SHA512WITHRSA", PkcsObjectIdentifiers.Sha512WithRsaEncryption },
            { "SHA1WITHDSA", X9ObjectIdentifiers.IdDsaWithSha1 },
            { "SHA256WITHDSA", NistObjectIdentifiers.DsaWithSha256 },
            { "SHA1WITHECDSA", X9ObjectIdentifiers.ECDsaWithSha1 },
            { "SHA224WITHECDSA", X9ObjectIdentifiers.ECDsaWithSha224 },
            { "SHA256WITHECDSA", X9ObjectIdentifiers.ECDsaWithSha256 },
            { "SHA384WITHECDSA", X9ObjectIdentifiers.ECDsaWithSha384 },
            { "SHA512WITHECDSA", X9ObjectIdentifiers.ECDsaWithSha512 },
        };

        internal static DerObjectIdentifier GetAlgorithmOid(string algorithmName)
        {
            string name = algorithmName.ToUpperInvariant();
            if (algorithms.ContainsKey(name))
                return algorithms[name];
            return new DerObjectIdentifier(name);
        }

        internal static AlgorithmIdentifier GetSigAlgID(DerObjectIdentifier sigOid, string algorithmName)
        {
            // RSA signatures carry an explicit NULL parameter, the others none.
            if (algorithmName.ToUpperInvariant().EndsWith("WITHRSA"))
                return new AlgorithmIdentifier(sigOid, DerNull.Instance);
            return new AlgorithmIdentifier(sigOid);
        }

        internal static string GetSignatureName(AlgorithmIdentifier sigAlgId)
        {
            foreach (KeyValuePair<string, DerObjectIdentifier> pair in algorithms)
                if (pair.Value.Equals(sigAlgId.Algorithm))
                    return pair.Key;
            return sigAlgId.Algorithm.Id;
        }

        internal static IEnumerable GetAlgNames()
        {
            return new List<string>(algorithms.Keys);
        }
    }
}
