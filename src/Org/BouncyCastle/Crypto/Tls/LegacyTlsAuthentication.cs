/*
 * Authenticates the server side of a TLS client connection by delegating certificate checks to an
 * ICertificateVerifyer, and looks up client credentials through an optional
 * IClientCredentialsProvider. Each notify method passes targetUri and data taken from the server's
 * Certificate to verifier.IsValid. A false result throws a TlsFatalAlert with that method's code,
 * and a normal return means the certificate was accepted. The credential methods forward the
 * context and request to the provider, or return null when no provider exists. The constructor
 * stores the three collaborators, and the methods shown here only read them.
 */
using System;

namespace Org.BouncyCastle.Crypto.Tls
{
    public class LegacyTlsAuthentication : TlsAuthentication
    {
        /// <summary>
        /// Dereferenced without a null check by each notify method, so it must be non-null before
        /// any certificate arrives.
        /// </summary>
        protected ICertificateVerifyer verifier;
        /// <summary>
        /// May be null; the credential methods then return null without calling anything.
        /// </summary>
        protected IClientCredentialsProvider credentialsProvider;
        /// <summary>
        /// Passed unchanged as the first argument to verifier.IsValid on every certificate check.
        /// </summary>
        protected Uri targetUri;

        /// <summary>
        /// Hands targetUri and the value of the Certificate accessor called here to the verifier.
        /// If the verifier returns false, TlsFatalAlert(36) is thrown; if it returns true, the
        /// method returns with no side effect.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert36(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAB()))
            {
                throw new TlsFatalAlert(36);
            }
        }

        /// <summary>
        /// The null test lets this work when no provider was configured. Otherwise the provider's
        /// result is returned unchanged.
        /// </summary>
        public virtual TlsCredentials GetClientCredentialsVariant1(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Stores the arguments as given, without validation. A null credentialsProvider is handled
        /// by the credential methods. A null verifier only fails when a notify method runs.
        /// </summary>
        public LegacyTlsAuthentication(Uri targetUri, ICertificateVerifyer verifier, IClientCredentialsProvider credentialsProvider)
        {
            this.targetUri = targetUri;
            this.verifier = verifier;
            this.credentialsProvider = credentialsProvider;
        }

        public virtual TlsCredentials GetClientCredentialsVariant2(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant3(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// On rejection throws alert 129, since (byte)(-127) wraps to 256 - 127 = 129.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert129(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-127)));
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant4(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Uses a different Certificate accessor from NotifyServerCertificateWithAlert36, and alert
        /// code 43.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert43(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BABB()))
            {
                throw new TlsFatalAlert(43);
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant5(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant6(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Rejection alert is 227: (byte)(-29) wraps to 256 - 29 = 227.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert227(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BABB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-29)));
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant7(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Rejection alert is 170: (byte)(-86) wraps to 256 - 86 = 170.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert170(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-86)));
            }
        }

        /// <summary>
        /// Rejection alert is 149: (byte)(-107) wraps to 256 - 107 = 149.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert149(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-107)));
            }
        }

        /// <summary>
        /// Uses alert code 123 directly, with the same accessor as the 149 variant.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert123(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAAB()))
            {
                throw new TlsFatalAlert(123);
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant8(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Rejection alert is 176: (byte)(-80) wraps to 256 - 80 = 176.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert176(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-80)));
            }
        }

        /// <summary>
        /// Rejection alert is 145: (byte)(-111) wraps to 256 - 111 = 145.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert145(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BABB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-111)));
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant9(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Uses alert code 49 directly.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert49(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_AAABB()))
            {
                throw new TlsFatalAlert(49);
            }
        }

        /// <summary>
        /// Uses alert code 116 directly.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert116(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAAB()))
            {
                throw new TlsFatalAlert(116);
            }
        }

        /// <summary>
        /// Throws the same alert 145 as NotifyServerCertificateWithAlert145 but reads the
        /// certificate through a different accessor, so the verifier may receive different input.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert145Alt(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BBAAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-111)));
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant10(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant11(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant12(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant13(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant14(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant15(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Gives the verifier the array from GetCertificateList, as NotifyServerCertificate does.
        /// Rejection alert is 235: (byte)(-21) wraps to 256 - 21 = 235.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert235(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.GetCertificateList()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-21)));
            }
        }

        /// <summary>
        /// Verifies the list returned by GetCertificateList and throws alert 90 when the verifier
        /// rejects it. A normal return lets the handshake continue with this certificate.
        /// </summary>
        public virtual void NotifyServerCertificate(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.GetCertificateList()))
            {
                throw new TlsFatalAlert(90);
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant16(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        public virtual TlsCredentials GetClientCredentialsVariant17(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Main credential lookup. It returns null without a provider; otherwise it returns
        /// whatever the provider gives for this context and request.
        /// </summary>
        public virtual TlsCredentials GetClientCredentials(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Overload without a context. It passes null as the TlsContext, so a provider reached
        /// through this path must cope with a null context.
        /// </summary>
        public virtual TlsCredentials GetClientCredentials(CertificateRequest certificateRequest) { return GetClientCredentials(null, certificateRequest); }

        /// <summary>
        /// Rejection alert is 221: (byte)(-35) wraps to 256 - 35 = 221.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert221(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_AAABB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-35)));
            }
        }

        public virtual TlsCredentials GetClientCredentialsVariant18(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }

        /// <summary>
        /// Rejection alert is 250: (byte)(-6) wraps to 256 - 6 = 250.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert250(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_ABAAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-6)));
            }
        }

        /// <summary>
        /// Uses alert code 28 directly.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert28(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BABB()))
            {
                throw new TlsFatalAlert(28);
            }
        }

        /// <summary>
        /// Uses alert code 0 directly.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert0(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_AAABB()))
            {
                throw new TlsFatalAlert(0);
            }
        }

        /// <summary>
        /// Rejection alert is 213: (byte)(-43) wraps to 256 - 43 = 213.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert213(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.__BB_OBFUSCATOR_BBAAB()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-43)));
            }
        }

        /// <summary>
        /// Uses GetCertificateList like NotifyServerCertificate, but rejects with alert 181:
        /// (byte)(-75) wraps to 256 - 75 = 181.
        /// </summary>
        public virtual void NotifyServerCertificateWithAlert181(Certificate serverCertificate)
        {
            if (!verifier.IsValid(targetUri, serverCertificate.GetCertificateList()))
            {
                throw new TlsFatalAlert(unchecked((byte)(-75)));
            }
        }

        /// <summary>
        /// Same forwarding as GetClientCredentials(context, certificateRequest), including the null
        /// result when no provider exists.
        /// </summary>
        public virtual TlsCredentials GetClientCredentialsVariant19(TlsContext context, CertificateRequest certificateRequest)
        {
            return null == credentialsProvider ? null : credentialsProvider.GetClientCredentials(context, certificateRequest);
        }
    }
}
