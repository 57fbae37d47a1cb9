/*
 * Gives access to the content of a definite-length octet string in two ways. One way hands out the
 * raw DefiniteLengthInputStream, unchanged, through GetOctetStream and the many other
 * Stream-returning members. The other builds a DerOctetString from data taken out of that same
 * stream. Every Asn1Object-returning member follows one pattern: get the data from the stream,
 * wrap it, and turn any IOException into an InvalidOperationException that keeps the original as
 * its inner exception. All members share the single _stream field, so reading through any returned
 * Stream moves the same object that the converting members read from.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.Utilities.Encoders;

using Org.BouncyCastle.Asn1;

namespace Org.BouncyCastle.Asn1
{
    /// <summary>
    /// Derives from Asn1OctetStringParser and implements IAsn1Convertible, so one instance can be
    /// passed both where a streaming parser is wanted and where something convertible to an ASN.1
    /// object is wanted.
    /// </summary>
    public class DerOctetStringParser: Asn1OctetStringParser, IAsn1Convertible
    {
        /// <summary>
        /// This is the parser's only data. It is set once by the constructor and never replaced, so
        /// every accessor returns this same instance and the parser keeps no copy of the bytes.
        /// </summary>
        private readonly DefiniteLengthInputStream _stream;

        /// <summary>
        /// Returns the stream itself, not a copy or a wrapper, so whoever reads from it moves the
        /// shared position forward for every other member.
        /// </summary>
        public Stream __BB_OBFUSCATOR_BBBBB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BBAB()
        {
            // Only the read-and-wrap step is guarded, and only IOException is caught; any other
            // exception passes through unchanged.
            try
            {
                return new DerOctetString(_stream.ToArray());
            }
            catch (IOException e)
            {
                // Turning the IOException into an InvalidOperationException lets the method keep
                // its Asn1Object signature. The message is the literal text followed directly by
                // e.Message with no separator, and e stays available as InnerException.
                throw new InvalidOperationException("Incorrect length for infinity encoding" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_AABBB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BAABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Public key presented not for certificate signature" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_AAAAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BAABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("_placeholder" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_AAAABB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_ABABAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BAAAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_AAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_AAABBB()
        {
            return _stream;
        }

        /// <summary>
        /// Implements IAsn1Convertible. The bytes come from the shared stream, so anything a caller
        /// has already read through GetOctetStream is not part of the octet string this builds.
        /// </summary>
        public Asn1Object ToAsn1Object()
        {
            try
            {
                return new DerOctetString(_stream.ToArray());
            }
            catch (IOException e)
            {
                // Unlike the other handlers here, this message puts a colon and a space before
                // e.Message, so the cause reads as a separate clause.
                throw new InvalidOperationException("IOException converting stream to byte array: " + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_ABBABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("14" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_BBB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BAAAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBBBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Can't have a negative input outLength!" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_ABAAAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BABABB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BABBAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BABABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("GamesMetadata" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_BBAABB()
        {
            try
            {
                // Builds the same value as ToAsn1Object, from ToArray; only the text of the
                // exception message differs.
                return new DerOctetString(_stream.ToArray());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("OnStateChanged" + e.Message, e);
            }
        }

        /// <summary>
        /// The argument is stored as given, with no null check. With null, the Stream accessors
        /// return null, and the converting members throw NullReferenceException, which their
        /// IOException handlers do not catch. Being internal, this constructor can only be called
        /// from inside the assembly.
        /// </summary>
        internal DerOctetStringParser(DefiniteLengthInputStream stream)
        {
            _stream = stream;
        }

        public Stream __BB_OBFUSCATOR_BBBAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BABAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BABB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_AAAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Requirements" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_BBAAAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BBBBAB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BAABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Bonus do zarobków na 4h" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_BABAAB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_AABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BAABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("num" + e.Message, e);
            }
        }

        /// <summary>
        /// Gets the stream.
        /// </summary>
        public Stream GetOctetStream()
        {
            // The result is typed as Stream, so a caller can read the content piece by piece
            // instead of loading all of it into an array, as ToAsn1Object does.
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BAABAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Persian" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_ABBAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBBBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("()F" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_BBBAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_AABABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("1.2.643.2.2.21" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_AAABAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BABBB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BAAB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_ABBBAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_AABABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("ping" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_ABBAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_AAABB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_AABAAB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_ABBBB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_AABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("es" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_BAABB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_ABABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Icelandic" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_AAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BABABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Rewarded video loaded from " + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_AABAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("RejectConnectionRequest in dummy implementation called" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_ABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("rawMaterials" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_BBAAB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Bonus do zarobków na 8h" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_ABBB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_AABABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("Danish" + e.Message, e);
            }
        }

        /// <summary>
        /// Like every other Stream-returning member, this returns the shared instance. Two callers
        /// holding results from different accessors are reading the same object, so each one's
        /// reads move the position the other sees.
        /// </summary>
        public Stream __BB_OBFUSCATOR_AABABB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_ABAAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BBBB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_ABAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BBBABB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_AABBAB()
        {
            return _stream;
        }

        public Stream __BB_OBFUSCATOR_BAAABB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_BBABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBBBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("obj" + e.Message, e);
            }
        }

        public Stream __BB_OBFUSCATOR_BBABAB()
        {
            return _stream;
        }

        public Asn1Object __BB_OBFUSCATOR_ABAABB()
        {
            try
            {
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBABB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("SignalR Connection" + e.Message, e);
            }
        }

        public Asn1Object __BB_OBFUSCATOR_BAB()
        {
            try
            {
                // Same wrap-and-rethrow pattern as the rest. The caught IOException stays
                // reachable through InnerException, so a caller can tell a read failure from other
                // InvalidOperationException causes.
                return new DerOctetString(_stream.__BB_OBFUSCATOR_BBBBB());
            }
            catch (IOException e)
            {
                throw new InvalidOperationException("lastKitePowerupId" + e.Message, e);
            }
        }
    }
}
