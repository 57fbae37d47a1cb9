// Stands in for the TLS pieces of BestHTTP's fork of BouncyCastle that the in-tree
// LegacyTlsAuthentication and LegacyTlsClient use and the Portable.BouncyCastle package lacks:
// the certificate verifier and client credentials interfaces, and the obfuscated names under which
// LegacyTlsAuthentication reads a Certificate's list.
using System;
using Org.BouncyCastle.Asn1.X509;

namespace Org.BouncyCastle.Crypto.Tls
{
    public interface ICertificateVerifyer
    {
        bool IsValid(Uri serverUri, X509CertificateStructure[] certs);
    }

    public interface IClientCredentialsProvider
    {
        TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest);
    }

    internal static class CertificateExtensions
    {
        internal static X509CertificateStructure[] __BB_OBFUSCATOR_ABAB(this Certificate certificate) { return certificate.GetCertificateList(); }
        internal static X509CertificateStructure[] __BB_OBFUSCATOR_BABB(this Certificate certificate) { return certificate.GetCertificateList(); }
        internal static X509CertificateStructure[] __BB_OBFUSCATOR_ABAAB(this Certificate certificate) { return certificate.GetCertificateList(); }
        internal static X509CertificateStructure[] __BB_OBFUSCATOR_AAABB(this Certificate certificate) { return certificate.GetCertificateList(); }
        internal static X509CertificateStructure[] __BB_OBFUSCATOR_BBAAB(this Certificate certificate) { return certificate.GetCertificateList(); }
    }
}
