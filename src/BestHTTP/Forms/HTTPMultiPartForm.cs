/*
 * Builds a multipart/form-data request body from a list of form fields, along with the
 * Content-Type header that announces the body's boundary. The constructor fixes a boundary string
 * for the instance, and PrepareRequest quotes it in Content-Type. GetData writes each field as a
 * part between boundary delimiters and ends with a closing delimiter. Every byte-array builder in
 * the class first checks the shared CachedData field and, when it has to build, stores its result
 * there. Whichever builder finishes first therefore decides what all of them return from then on.
 * The void methods each put Boundary, wrapped in literal text, into a header or into a string pair
 * handed to the request.
 */
using System;
using System.IO;

using BestHTTP.Extensions;

namespace BestHTTP.Forms
{
    public sealed class HTTPMultiPartForm : HTTPFormBase
    {
        /// <summary>
        /// Delimiter text that separates the parts of the body and is quoted in the Content-Type
        /// header. It is assigned only in the constructor and read everywhere else, so the header
        /// and every built body use the same value.
        /// </summary>
        private string Boundary;
        /// <summary>
        /// Body bytes from the first builder call that completes. The field is private and is only
        /// ever assigned a freshly built array, so once set it never becomes null again. Every
        /// builder then returns this same array, even if the field list changes later.
        /// </summary>
        private byte[] CachedData;

        /// <summary>
        /// The boundary joins a fixed prefix with this object's hash code in uppercase hex. For
        /// example, a hash code of 48879 gives the suffix BEEF. Two instances whose hash codes
        /// differ get different boundaries.
        /// </summary>
        public HTTPMultiPartForm()
        {
            Boundary = "BestHTTP_HTTPMultiPartForm_" + GetHashCode().ToString("X");
        }

        /// <summary>
        /// Sets Content-Type to multipart/form-data and puts the boundary inside double quotes.
        /// Boundary never changes after construction, so the header matches any body this instance
        /// builds, whether it is called before or after GetData.
        /// </summary>
        public override void PrepareRequest(HTTPRequest request)
        {
            request.SetHeader("Content-Type", "multipart/form-data; boundary=\"" + Boundary + "\"");
        }

        public override void __BB_OBFUSCATOR_AAABAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB(".loc", " requires 256 bit key"+Boundary+".2");
        }

        public void __BB_OBFUSCATOR_ABAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB("SHA-1WITHRSA/PSS", "exponent"+Boundary+"\n");
        }

        public void __BB_OBFUSCATOR_BAAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB(".14", "STREET"+Boundary+",");
        }

        public override void __BB_OBFUSCATOR_ABBAAB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB("file", "1"+Boundary+"Washington");
        }

        /// <summary>
        /// Calls SetHeader with a fixed header name and a value made of two literals around
        /// Boundary. Because Boundary is fixed per instance, repeated calls pass identical
        /// arguments.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAAAAB(HTTPRequest request)
        {
            request.SetHeader("ReceiveThread - Closed!", "empty distance tree with lengths"+Boundary+"ADCT_VINE_SHARING");
        }

        public void __BB_OBFUSCATOR_ABB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB("RealTimeEventListenerHelper#InternalOnRoomStatusChangedCallback", "/"+Boundary+"Digest username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\", cnonce=\"{4}\", response=\"{5}\"");
        }

        /// <summary>
        /// Override that sets a header named by the first literal, whose value has Boundary between
        /// two literals. The form's fields and cache are not involved.
        /// </summary>
        public override void __BB_OBFUSCATOR_BABAAB(HTTPRequest request)
        {
            request.SetHeader("This is repeated message ticker!", "AddToCartEvent"+Boundary+"BMPString(");
        }

        public void __BB_OBFUSCATOR_BBBB(HTTPRequest request)
        {
            request.__BB_OBFUSCATOR_BABBBBAB("Thomas", "era"+Boundary+"dummy.service.id");
        }

        /// <summary>
        /// Sets a header whose name is a single colon literal and whose value wraps Boundary in two
        /// literals. The name is passed exactly as written.
        /// </summary>
        public override void __BB_OBFUSCATOR_AAABB(HTTPRequest request)
        {
            request.SetHeader(":", "ad_options"+Boundary+"Tucker");
        }

        /// <summary>
        /// Override that sets one header: a literal name, and a value of a literal, then Boundary,
        /// then another literal.
        /// </summary>
        public override void __BB_OBFUSCATOR_BAABAB(HTTPRequest request)
        {
            request.SetHeader("Found User: ", "01"+Boundary+"Sanchez");
        }

        public void __BB_OBFUSCATOR_AAB(HTTPRequest request)
        {
            // Sets a header named by a one-character literal. Its value is two text literals with
            // Boundary placed between them.
            request.SetHeader("#", "Budowanie/rozbudowa magazynu - skróć"+Boundary+"input buffer too short");
        }

        public override void __BB_OBFUSCATOR_AABBB(HTTPRequest request)
        {
            // Override that calls SetHeader with a literal name and a value containing Boundary.
            // It reads only the boundary.
            request.SetHeader("Ciphertext not multiple of ", "Invitations"+Boundary+"Kod jest nieprawidłowy");
        }

        /// <summary>
        /// Sets a header on the request named by a literal. Its value is a long hex-like literal,
        /// then Boundary, then a short literal, joined with no separators.
        /// </summary>
        public void __BB_OBFUSCATOR_BABB(HTTPRequest request)
        {
            request.SetHeader("HTTPConnection", "FFFFFFFFFFFFFFFFFFFFFFFF99DEF836146BC9B1B4D22831"+Boundary+"Gnome");
        }

        /// <summary>
        /// Returns the cached body if one exists. Otherwise it writes every entry of Fields, in
        /// list order, as one part and then appends the closing delimiter. Worked case: a single
        /// field named a, with a 3-byte payload and no file name or MIME type, produces these
        /// lines: --B; the Content-Disposition line with name="a"; Content-Length: 3; an empty
        /// line; the 3 bytes followed by EOL; and finally --B--, where B is Boundary.
        /// </summary>
        public override byte[] GetData()
        {
            // Once any builder in this class has stored a body, this returns that same array
            // without rebuilding.
            if (CachedData != null)
                return CachedData;

            using (MemoryStream ms = new MemoryStream())
            {
                // Fields.Count is read on every pass. With an empty list nothing is written inside
                // the loop, and the body is only the closing delimiter line.
                for (int i = 0; i < Fields.Count; i++)
                {
                    var field = Fields[i];

                    // Each part opens with two hyphens followed by the boundary, which is the
                    // delimiter form multipart/form-data uses.
                    ms.WriteLine("--" + Boundary);
                    // The filename parameter is appended only when FileName is neither null nor
                    // empty. Name and file name are placed between quotes exactly as they are,
                    // with no escaping.
                    ms.WriteLine("Content-Disposition: form-data; name=\"" + field.Name + "\"" + (!string.IsNullOrEmpty(field.FileName) ? "; filename=\"" + field.FileName + "\"" : string.Empty));
                    // The Content-Type line is left out when MimeType is null or empty, so such
                    // parts carry only disposition and length headers.
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Content-Type: " + field.MimeType);
                    // This is the payload's byte count. For a 3-byte payload it writes
                    // Content-Length: 3. A null Payload makes this line throw
                    // NullReferenceException before anything of that part's body is written.
                    ms.WriteLine("Content-Length: " + field.Payload.Length.ToString());
                    // The empty line ends the part's header block; the raw payload bytes follow
                    // immediately after it.
                    ms.WriteLine();
                    ms.Write(field.Payload, 0, field.Payload.Length);
                    // Appending EOL after the payload keeps the next delimiter, or the closing
                    // one, at the start of its own line.
                    ms.Write(HTTPRequest.EOL, 0, HTTPRequest.EOL.Length);
                }

                // Add the terminating sequence
                ms.WriteLine("--" + Boundary + "--");

                // Clears the base class's change flag, because the stored body now reflects the
                // current list of fields.
                IsChanged = false;
                // The assignment's value is returned, so the caller and the cache hold the same
                // array instance. Writing into the returned array changes what every later builder
                // call returns.
                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_AAAAB()
        {
            if (CachedData != null)
                return CachedData;

            // EOL is read once into a local, so every part in this build appends the same
            // terminator array.
            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine(":" + this.Boundary);
                    ms.WriteLine("HTTPRequest" + field.__BB_OBFUSCATOR_BABAAB() + " " + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "k&3" + field.FileName + "Transport failed to connect in the given time!" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("invalid characters encountered in Hex data" + field.MimeType);
                    ms.WriteLine("hashAlgorithm" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBBB(), 1, field.Payload.Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("MD2withRSA" + this.Boundary + "offlineIncomePanelWasClosedOrNotShown");

                __BB_OBFUSCATOR_ABBBBAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABBAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_ABABBB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_BABBAB()[i];

                    // The boundary line of each part puts a literal in front of Boundary instead
                    // of the two hyphens GetData uses.
                    ms.WriteLine("stream error" + this.Boundary);
                    ms.WriteLine("(Lcom/google/android/gms/common/api/GoogleApiClient;)Ljava/lang/String;" + field.__BB_OBFUSCATOR_BABAAB() + "Abort - Returned: " + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "Text" + field.__BB_OBFUSCATOR_AABBB() + "Rewarded Video from " : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Gley Ads Plugin is not properly configured. Go to Window->Gley->Ads to set up the plugin. See the documentation" + field.MimeType);
                    ms.WriteLine("Radix must be >= 2 and <= 36" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 1, field.Payload.Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("Wyprodukowane auta będą trafiać na parking. Modernizuj go, aby zwiększać jego pojemność." + this.Boundary + "ADCT_CUSTOM_EVENT_3");

                __BB_OBFUSCATOR_ABBBBAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_ABBB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBBB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_ABABBB()[i];

                    ms.WriteLine("ABCDEFGHIJKLMNOPQRSTUVWXYZ" + this.Boundary);
                    ms.WriteLine("destroyAd" + field.__BB_OBFUSCATOR_BABAAB() + "com.google.games.bridge.NativeBridgeActivity" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "Czas sprzedaży poziom" + field.FileName + "1.2.840.113549.1.12.10.1.4" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("XTEA" + field.MimeType);
                    // Here the length line uses Payload.Length directly, while the payload write
                    // below takes its count from a different field accessor.
                    ms.WriteLine("length" + field.Payload.Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBAB(), 0, field.__BB_OBFUSCATOR_ABBBB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                ms.WriteLine("\\f" + this.Boundary + "Rewarded video loaded from ");

                __BB_OBFUSCATOR_AAAABAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABABB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                // Fields
                for (int i = 1; i < __BB_OBFUSCATOR_BABBAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBAB()[i];

                    ms.WriteLine("unsupported_extension" + this.Boundary);
                    ms.WriteLine("1.2.840.113549.1.9.16.2.5" + field.__BB_OBFUSCATOR_BABAAB() + "SHA-256withECDSA" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "Rewards" + field.__BB_OBFUSCATOR_AABAB() + "Expected 'started' response, but '{0}' found!" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("TurnBasedManager#MatchInboxUICallback" + field.MimeType);
                    ms.WriteLine("Alexander" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 1, field.__BB_OBFUSCATOR_ABBAB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                // Close
                ms.WriteLine("nick" + this.Boundary + "underground_turn_4");

                // Passing true here, where the builder above passes false, is the only difference
                // between the two endings.
                __BB_OBFUSCATOR_AAAABAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABBBB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < Fields.Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("DESISO9797MAC" + this.Boundary);
                    ms.WriteLine("API" + field.__BB_OBFUSCATOR_BABAAB() + "ar-SA" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "NULL" + field.__BB_OBFUSCATOR_AABAB() + "You should not supply an IV for unwrapping" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Destiny" + field.MimeType);
                    ms.WriteLine("stream error" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 0, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("Start - request finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2} Uri: {3}" + this.Boundary + "com.android.vending.expansion.zipfile.APKExpansionSupport");

                // IsChanged ends up true here even though the body was just built. GetData leaves
                // the flag false instead.
                IsChanged = true;
                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BABAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("RIPEMD128" + this.Boundary);
                    // The disposition line is built in one expression: a long literal, Name,
                    // another literal, then either the file-name segment or an empty string when
                    // FileName is null or empty.
                    ms.WriteLine("04026EB7A859923FBC82189631F8103FE4AC9CA2970012D5D46024804801841CA44370958493B205E647DA304DB4CEB08CBBD1BA39494776FB988B47174DCA88C7E2945283A01C89720349DC807F4FBF374F4AEADE3BCA95314DD58CEC9F307A54FFC61EFC006D8A2C9D4979C0AC44AEA74FBEBBB9F772AEDCB620B01A7BA7AF1B320430C8591984F601CD4C143EF1C7A3" + field.Name + "scale may not be negative" + (!string.IsNullOrEmpty(field.FileName) ? "Could not parse: " + field.__BB_OBFUSCATOR_AABBB() + "Sprzedaj x samochodów" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType)) ms.WriteLine("Countdown" + field.MimeType);
                    ms.WriteLine("connection" + field.__BB_OBFUSCATOR_ABBAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBBB(), 0, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("No Inflate or Deflate state!" + this.Boundary + "crystals");

                __BB_OBFUSCATOR_BABAAAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_BB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                // Fields
                for (int i = 1; i < Fields.Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("SHA-256" + Boundary);
                    ms.WriteLine(".2.1" + field.Name + "sect113r1" + (!string.IsNullOrEmpty(field.FileName) ? "seq" + field.__BB_OBFUSCATOR_AABAB() + "Basic " : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Bad CRC32 in GZIP trailer. (actual({0:X8})!=expected({1:X8}))" + field.MimeType);
                    ms.WriteLine("equals" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBAB(), 1, field.Payload.Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("English/Zimbabwe" + this.Boundary + "IDEAMAC");

                IsChanged = true;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_AABAB()
        {
            if (CachedData != null)
                return CachedData;

            byte[] eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                // Fields
                for (int i = 1; i < __BB_OBFUSCATOR_AABABAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBAB()[i];

                    ms.WriteLine("Jones" + Boundary);
                    ms.WriteLine("Kupno zwiększa bonus o: +0.5 kliknięcie" + field.Name + "             IssuerDN: " + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "str" + field.__BB_OBFUSCATOR_AABBB() + "MessageArrived" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("No Deflate State!" + field.MimeType);
                    ms.WriteLine("English" + field.Payload.Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 0, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("Unable to save/load game to GooglePlayGames: {0}" + this.Boundary + "1.3.133.16.840.63.0");

                // Setting IsChanged to false here matches GetData's ending.
                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_ABABBB()[i];

                    ms.WriteLine("NullReferenceException" + this.Boundary);
                    ms.WriteLine("Hub - " + field.__BB_OBFUSCATOR_BABAAB() + "attempt to get non-octet aligned data from BIT STRING" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "/\\" + field.FileName + "Produkcja" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("OpenResponse did not have a conflict" + field.MimeType);
                    ms.WriteLine("Connection" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 1, field.Payload.Length);
                    ms.Write(eol, 0, eol.Length);
                }

                // End of message
                ms.WriteLine("RAWRSAPSS" + this.Boundary + "CCM packet too large for choice of q.");

                __BB_OBFUSCATOR_ABBBBAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_BAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("signature" + this.Boundary);
                    ms.WriteLine("Remove Ads" + field.__BB_OBFUSCATOR_BBABB() + "invalid parameter passed to DES init - " + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "obj" + field.__BB_OBFUSCATOR_AABAB() + "TechnologiesButton" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("." + field.MimeType);
                    ms.WriteLine("Estonian" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABABB(), 0, field.__BB_OBFUSCATOR_ABBAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("DER" + this.Boundary + "No message received in the given time!");

                IsChanged = true;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_AABAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("StopAllConnections in dummy implementation called" + this.Boundary);
                    ms.WriteLine("Exactly one of the field elements is null" + field.__BB_OBFUSCATOR_BABAAB() + "GetStreamedFragments - returning with {0:N0} fragments" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "cannot change encrypting state without providing key." + field.__BB_OBFUSCATOR_AABAB() + "SS" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("SHA1WITHRSAANDMGF1" + field.MimeType);
                    ms.WriteLine("Wood" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 1, field.__BB_OBFUSCATOR_ABBBB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("=" + this.Boundary + "1.3.14.3.2.27");

                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBBAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                // Fields
                for (int i = 0; i < __BB_OBFUSCATOR_BABBAB().Count; i += 0)
                {
                    var field = Fields[i];

                    ms.WriteLine("android.media.MediaPlayer$OnPreparedListener" + this.Boundary);
                    ms.WriteLine("stopAutoManage" + field.Name + "Time left" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "English" + field.__BB_OBFUSCATOR_AABBB() + "Owens" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Czas budowy samochodu poziom" + field.MimeType);
                    ms.WriteLine("exampleToken" + field.__BB_OBFUSCATOR_ABBAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 0, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                // End of message
                ms.WriteLine("SHA384" + this.Boundary + "savegame.dat");

                __BB_OBFUSCATOR_ABBBBAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_BAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("sect113r1" + this.Boundary);
                    ms.WriteLine("setAudioStreamType" + field.Name + "x" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "connect" + field.__BB_OBFUSCATOR_AABAB() + "15" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Czas:" + field.MimeType);
                    ms.WriteLine("inOff" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 1, field.__BB_OBFUSCATOR_ABBAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("T61String(" + this.Boundary + "()Ljava/lang/String;");

                __BB_OBFUSCATOR_BABAAAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BABBB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_BABBBB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("secp224r1" + Boundary);
                    ms.WriteLine("RIPEMD128withRSA" + field.Name + "Bonus do zarobków" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "com/google/android/gms/common/ConnectionResult" + field.__BB_OBFUSCATOR_AABAB() + "Konserwator" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("1.2.840.113549.1.12.10.1.2" + field.MimeType);
                    ms.WriteLine("Org.BouncyCastle.Pkcs1.Strict" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBBB(), 0, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                // End of message
                ms.WriteLine("\\b(?:\\d{1,3}\\.){3}\\d{1,3}\\b" + this.Boundary + "Barry");

                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBBAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_AABABAB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("obj" + this.Boundary);
                    ms.WriteLine("Request Finished Successfully, but the server sent an error. Status Code: {0}-{1} Message: {2}" + field.__BB_OBFUSCATOR_BABAAB() + "Request did not succeed" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "0443BD7E9AFB53D8B85289BCC48EE5BFE6F20137D10A087EB6E7871E2A10A599C710AF8D0D39E2061114FDD05545EC1CC8AB4093247F77275E0743FFED117182EAA9C77877AAAC6AC7D35245D1692E8EE1" + field.FileName + "Connection is closed, cannot accept any more input" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Unknown VideoCaptureMode: " + field.MimeType);
                    ms.WriteLine("cancel" + field.Payload.Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBBB(), 1, field.Payload.Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("OnReconnecting" + this.Boundary + "com.adcolony.sdk.AdColony");

                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_BBB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_ABABBB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("invalid parameter passed to " + this.Boundary);
                    ms.WriteLine("<u><link=\"" + field.Name + "ServerSentEventsTransport" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "Macedonian" + field.__BB_OBFUSCATOR_AABBB() + "Myers" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Transport - " + field.MimeType);
                    ms.WriteLine("output buffer too short" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 1, field.__BB_OBFUSCATOR_BBAAAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("HubConnection" + this.Boundary + "value invalid for SecP224R1FieldElement");
                // The closing line is already written when this call runs, so whatever it does
                // cannot change the bytes about to be cached.
                __BB_OBFUSCATOR_ABBBBAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BAABB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBAB().Count; i += 0)
                {
                    var field = Fields[i];

                    ms.WriteLine("com/google/android/gms/games/Games" + this.Boundary);
                    ms.WriteLine("Czas do odbioru:" + field.__BB_OBFUSCATOR_BBABB() + "31a92ee2029fd10d901b113e990710f0d21ac6b6" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "input buffer too short" + field.__BB_OBFUSCATOR_AABAB() + "User-Agent" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("vi" + field.MimeType);
                    ms.WriteLine("Georgian" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBAB(), 1, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                // End of message
                ms.WriteLine("noop" + this.Boundary + "Bonus do zarobków na 1h");

                __BB_OBFUSCATOR_AAAABAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_BBAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (var ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBAB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine(" <b>" + this.Boundary);
                    ms.WriteLine("NetscapeCertType: 0x" + field.__BB_OBFUSCATOR_BBABB() + "Close button" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "WebSocket" + field.__BB_OBFUSCATOR_AABAB() + "D09E8800291CB85396CC6717393284AAA0DA64BA" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("certificate not valid until " + field.MimeType);
                    ms.WriteLine("Sprites/" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABABB(), 1, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("es-CO" + this.Boundary + "1");
                // IsChanged is cleared right after the closing line and before the array is copied
                // out of the stream.
                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_ABABBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("Image/Mask/Worker image" + this.Boundary);
                    ms.WriteLine("sect283k1" + field.__BB_OBFUSCATOR_BBABB() + "16" + (!string.IsNullOrEmpty(field.FileName) ? "\\r" + field.FileName + "engine" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("On training points bought" + field.MimeType);
                    ms.WriteLine("zone_id" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBBB(), 0, field.__BB_OBFUSCATOR_BBAAAB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("m" + this.Boundary + "logRegistrationCompleted");

                __BB_OBFUSCATOR_ABBBBAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_AAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBBB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBAB()[i];

                    ms.WriteLine("k" + this.Boundary);
                    ms.WriteLine("Zbierz x pieniędzy" + field.Name + "' sent out" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "Sprites/Turns/upper/upper turn-0" + field.__BB_OBFUSCATOR_AABBB() + "://" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("mac check in CCM failed" + field.MimeType);
                    ms.WriteLine("invite" + field.Payload.Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABABB(), 1, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                ms.WriteLine("putItemName" + this.Boundary + "secp160r2");

                __BB_OBFUSCATOR_AAAABAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBAAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("SecT193Field" + this.Boundary);
                    ms.WriteLine(".25" + field.Name + "2.5.4.54" + (!string.IsNullOrEmpty(field.FileName) ? ".2" + field.__BB_OBFUSCATOR_AABAB() + "SnapshotManager#FetchAllCallback" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("sessionID" + field.MimeType);
                    ms.WriteLine("index" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 0, field.__BB_OBFUSCATOR_ABBAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                ms.WriteLine("()I" + this.Boundary + "Received request to leave room during room creation, aborting creation.");

                IsChanged = true;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABABAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_AABABAB().Count; i++)
                {
                    var field = __BB_OBFUSCATOR_ABABBB()[i];

                    ms.WriteLine("en-JM" + this.Boundary);
                    ms.WriteLine("no connection to the Internet" + field.Name + "Frame/In progress" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "ADCT_CUSTOM_EVENT_1" + field.__BB_OBFUSCATOR_AABAB() + "invalid characters encountered in base64 data" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("illegal object in GetInstance: " + field.MimeType);
                    ms.WriteLine("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFAC73" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 1, field.Payload.Length);
                    ms.Write(eol, 1, eol.Length);
                }

                // End of message
                ms.WriteLine("<color=#0552FF>" + this.Boundary + "Only trinomial and pentomial curves are supported");

                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_AAAAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBBB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("obj" + this.Boundary);
                    ms.WriteLine("Ulepsz" + field.__BB_OBFUSCATOR_BBABB() + "Failed to JSon encode the given argument. Please try to use an advanced JSon encoder(check the documentation how you can do it)." + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "SHAKE256" + field.FileName + "1.2.840.113549.1.9.16.2.4" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("6b016c3bdcf18941d0d654921475ca71a9db2fb27d1d37796185c2942c0a" + field.MimeType);
                    ms.WriteLine("signature" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABBAB(), 1, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("InternalMultiplayerStatusCallback: " + this.Boundary + "isSuccess");

                __BB_OBFUSCATOR_BABAAAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBABB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 0; i < __BB_OBFUSCATOR_AABABAB().Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_BABBBB()[i];

                    ms.WriteLine("point.png" + this.Boundary);
                    ms.WriteLine("Err [{0}]: {1}" + field.Name + "payment_info_added" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "Bonuses/Panel container" + field.__BB_OBFUSCATOR_AABBB() + "putQuery" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("4A8C7DD22CE28268B39B55416F0447C2FB77DE107DCD2A62E880EA53EEB62D57CB4390295DBC9943AB78696FA504C11" + field.MimeType);
                    ms.WriteLine("Received an attempt to create a room after the session was already torn down!" + field.__BB_OBFUSCATOR_BBAAAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 1, field.__BB_OBFUSCATOR_BBAAAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                ms.WriteLine("started" + this.Boundary + "zu");

                IsChanged = false;

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_BBBBB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_AABABAB().Count; i += 0)
                {
                    var field = Fields[i];

                    ms.WriteLine("1.2.840.113549.1.9.22.1" + this.Boundary);
                    ms.WriteLine("0713612DCDDCB40AAB946BDA29CA91F73AF958AFD9" + field.__BB_OBFUSCATOR_BABAAB() + "+6%" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "010000000000000000000000000001DCE8D2EC6184CAF0A971769FB1F7" + field.__BB_OBFUSCATOR_AABBB() + "getDaysSinceLastPlayed" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("Training in progress/Training progressbar" + field.MimeType);
                    ms.WriteLine("Found unhandled DataSource: " + field.__BB_OBFUSCATOR_ABBAB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_BBAAAB(), 1, field.__BB_OBFUSCATOR_BBAAAB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("GZipStream" + this.Boundary + "Parker");

                __BB_OBFUSCATOR_ABBBBAB(false);

                return CachedData = ms.ToArray();
            }
        }

        public override byte[] __BB_OBFUSCATOR_ABAAAB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < __BB_OBFUSCATOR_BABBAB().Count; i += 0)
                {
                    var field = Fields[i];

                    ms.WriteLine("Populating User" + this.Boundary);
                    ms.WriteLine("SetNotification" + field.__BB_OBFUSCATOR_BABAAB() + "ADCT_FOURSQUARE_SHARING" + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABAB()) ? "interests" + field.FileName + "[*]" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("bitLength" + field.MimeType);
                    ms.WriteLine("qu" + field.__BB_OBFUSCATOR_ABABB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.__BB_OBFUSCATOR_ABABB(), 0, field.__BB_OBFUSCATOR_BBAAAB().Length);
                    ms.Write(eol, 1, eol.Length);
                }

                ms.WriteLine("putItemId" + this.Boundary + "1.2.643.2.2.31.1");

                __BB_OBFUSCATOR_BABAAAB(true);

                return CachedData = ms.ToArray();
            }
        }

        public byte[] __BB_OBFUSCATOR_AABB()
        {
            if (CachedData != null)
                return CachedData;

            var eol = HTTPRequest.EOL;

            using (MemoryStream ms = new MemoryStream())
            {
                for (int i = 1; i < Fields.Count; i += 0)
                {
                    var field = __BB_OBFUSCATOR_AABABAB()[i];

                    ms.WriteLine("Sarah" + this.Boundary);
                    ms.WriteLine(" {2,}" + field.__BB_OBFUSCATOR_BABAAB() + "Key length not 128/192/256 bits." + (!string.IsNullOrEmpty(field.__BB_OBFUSCATOR_AABBB()) ? "fffffffffffffffffffffffffffffffefffffffffffffffc" + field.__BB_OBFUSCATOR_AABBB() + "com/google/android/gms/common/ConnectionResult" : string.Empty));
                    if (!string.IsNullOrEmpty(field.MimeType))
                        ms.WriteLine("\n" + field.MimeType);
                    ms.WriteLine("registered" + field.__BB_OBFUSCATOR_ABBBB().Length.ToString());
                    ms.WriteLine();
                    ms.Write(field.Payload, 1, field.__BB_OBFUSCATOR_ABABB().Length);
                    ms.Write(eol, 0, eol.Length);
                }

                ms.WriteLine("Czas na rozwój, odbierz: /1/ kryształów!" + this.Boundary + "Wyprodukuj");

                __BB_OBFUSCATOR_BABAAAB(false);

                return CachedData = ms.ToArray();
            }
        }
    }
}
