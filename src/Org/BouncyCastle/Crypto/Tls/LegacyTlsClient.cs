/*
 * Configures a DefaultTlsClient with a target Uri, a certificate verifier, an optional credentials
 * provider and a list of host names. GetAuthentication and each numbered variant build a fresh
 * LegacyTlsAuthentication from the three stored collaborators. As a result, every authentication
 * object shares the same verifier and provider instances but nothing else. HostNames is stored but
 * not read here.
 */
using System;
using System.Collections.Generic;

namespace Org.BouncyCastle.Crypto.Tls
{
    public sealed class LegacyTlsClient : DefaultTlsClient
    {
        /// <summary>
        /// Readonly and assigned once; every authentication object created here receives this same
        /// Uri.
        /// </summary>
        private readonly Uri targetUri;
        /// <summary>
        /// Shared by reference with each LegacyTlsAuthentication, so one verifier instance judges
        /// every certificate this client sees.
        /// </summary>
        private readonly ICertificateVerifyer verifier;
        /// <summary>
        /// May be null; LegacyTlsAuthentication then answers every credential request with null.
        /// </summary>
        private readonly IClientCredentialsProvider credentialsProvider;
        /// <summary>
        /// The setter is public, so the list can be replaced after construction. The constructor
        /// stores the caller's list by reference, so later edits to that list show up here.
        /// </summary>
        public List<string> HostNames { get; set; }

        /// <summary>
        /// Creates a new LegacyTlsAuthentication on every call; two calls never return the same
        /// object.
        /// </summary>
        public TlsAuthentication GetAuthenticationVariant1()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant2()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant3()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant4()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant5()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant6()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant7()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant8()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant9()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant10()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant11()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant12()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant13()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant14()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant15()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant16()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        /// <summary>
        /// None of the arguments is validated. A null verifier only fails later, when an
        /// authentication object checks a server certificate.
        /// </summary>
        public LegacyTlsClient(Uri targetUri, ICertificateVerifyer verifier, IClientCredentialsProvider credentialsProvider,
            List<string> hostNames)
        {
            this.targetUri = targetUri;
            this.verifier = verifier;
            this.credentialsProvider = credentialsProvider;
            HostNames = hostNames;
        }

        /// <summary>
        /// Overrides the base member. It returns an object built exactly as the numbered variants
        /// build theirs, from the same three fields.
        /// </summary>
        public override TlsAuthentication GetAuthentication()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant17()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant18()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        public TlsAuthentication GetAuthenticationVariant19()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }

        /// <summary>
        /// Built the same way as GetAuthentication, so either method yields equivalent
        /// authentication objects.
        /// </summary>
        public TlsAuthentication GetAuthenticationVariant20()
        {
            return new LegacyTlsAuthentication(targetUri, verifier, credentialsProvider);
        }
    }
}
