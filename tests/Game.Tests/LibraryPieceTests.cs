extern alias bc;

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using BestHTTP;
using BestHTTP.Extensions;
using BestHTTP.Forms;
using BestHTTP.SignalR.Messages;
using I2.Loc;
using Xunit;
using BcBigInteger = bc::Org.BouncyCastle.Math.BigInteger;
using BcSecureRandom = bc::Org.BouncyCastle.Security.SecureRandom;

namespace Game.Tests
{
    /// <summary>One short test of each library piece's job, through the first commit's own class in
    /// src (plain Org.BouncyCastle names are src's copies; bc:: names are the package's).</summary>
    public class LibraryPieceTests
    {
        // ---------- BestHTTP ----------

        [Fact]
        public void RawJsonFormEncodesItsFieldsAsOneJsonObjectUntilAFieldChanges()
        {
            // The fields are written as one JSON object with their quotes escaped, in the order
            // they were added.
            var form = new RawJsonForm();
            form.AddField("nick", "Tester");
            form.AddField("quote", "say \"hi\"");
            byte[] data = form.GetData();
            Assert.Equal("{\"nick\":\"Tester\",\"quote\":\"say \\\"hi\\\"\"}", Encoding.UTF8.GetString(data));
            // The encoded body is kept: a second GetData returns the very same array.
            Assert.Same(data, form.GetData());
            // Adding a field drops the kept body; the next GetData builds a new one with the field
            // last.
            form.AddField("level", "2");
            Assert.Equal("{\"nick\":\"Tester\",\"quote\":\"say \\\"hi\\\"\",\"level\":\"2\"}", Encoding.UTF8.GetString(form.GetData()));

            var request = new HTTPRequest(new Uri("http://127.0.0.1/save"), HTTPMethods.Post);
            form.PrepareRequest(request);
            Assert.Equal(new[] { "application/json" }, request.GetHeaderValues("Content-Type"));
        }

        [Fact]
        public void UnityFormUrlEncodesTextFieldsAndSendsAFieldWithOnlyBinaryAsAFile()
        {
            var fields = new HTTPFormBase();
            fields.AddField("nick", "a b&c");
            fields.AddField("level", "2");
            var form = new UnityForm();
            form.CopyFrom(fields);
            // A space becomes "+" and "&" becomes %26, and the fields keep their order.
            Assert.Equal("nick=a+b%26c&level=2", Encoding.UTF8.GetString(form.GetData()));
            var request = new HTTPRequest(new Uri("http://127.0.0.1/"), HTTPMethods.Post);
            form.PrepareRequest(request);
            Assert.Equal(new[] { "application/x-www-form-urlencoded" }, request.GetHeaderValues("Content-Type"));

            // A field with only binary data is sent as a file part with its name and type, which
            // makes the body multipart.
            fields.Fields.Add(new HTTPFieldData { Name = "shot", FileName = "shot.png", MimeType = "image/png", Binary = new byte[] { 1, 2, 3 } });
            // A field with both text and binary is sent as its text.
            fields.Fields.Add(new HTTPFieldData { Name = "both", Text = "text wins", Encoding = Encoding.UTF8, Binary = new byte[] { 9 } });
            form = new UnityForm();
            form.CopyFrom(fields);
            string body = Encoding.UTF8.GetString(form.GetData());
            Assert.Contains("name=\"shot\"; filename=\"shot.png\"", body);
            Assert.Contains("Content-Type: image/png", body);
            Assert.Contains("name=\"both\"\r\n\r\ntext wins\r\n", body);
            request = new HTTPRequest(new Uri("http://127.0.0.1/"), HTTPMethods.Post);
            form.PrepareRequest(request);
            // The request carries exactly the boundary header the form built, so header and body
            // agree.
            Assert.Equal(form.Form.headers["Content-Type"], Assert.Single(request.GetHeaderValues("Content-Type")));
            Assert.StartsWith("multipart/form-data; boundary=", form.Form.headers["Content-Type"]);

            // A form given at construction is kept as it is.
            var given = new UnityEngine.WWWForm();
            given.AddField("kept", "1", Encoding.UTF8);
            form = new UnityForm(given);
            // CopyFrom leaves a given form untouched: only its own "kept" field is sent.
            form.CopyFrom(fields);
            Assert.Same(given, form.Form);
            Assert.Equal("kept=1", Encoding.UTF8.GetString(form.GetData()));
        }

        [Fact]
        public void WWWAuthenticateHeaderParserReadsTheSchemeAndItsQuotedAndPlainParameters()
        {
            var header = new WWWAuthenticateHeaderParser("Digest realm=\"test@host.com\", qop=\"auth,auth-int\", stale=false, nonce=\"dcd98b\"");
            // The scheme comes first as a key of its own, lowercased; the parameters keep the
            // header's order.
            Assert.Equal(new[] { "digest", "realm", "qop", "stale", "nonce" }, header.Values.Select(v => v.Key));
            HeaderValue value;
            Assert.True(header.TryGet("realm", out value));
            Assert.Equal("test@host.com", value.Value);
            Assert.True(header.TryGet("qop", out value));
            // A quoted value keeps its comma: "auth,auth-int" is one value.
            Assert.Equal("auth,auth-int", value.Value);
            Assert.True(header.TryGet("stale", out value));
            Assert.Equal("false", value.Value);
            Assert.True(header.TryGet("nonce", out value));
            Assert.Equal("dcd98b", value.Value);
            // Keys match with case: "Realm" is not found, and the out value is null.
            Assert.False(header.TryGet("Realm", out value));
            Assert.Null(value);
            // A null header gives no values rather than throwing.
            Assert.Empty(new WWWAuthenticateHeaderParser(null).Values);
        }

        [Fact]
        public void HeartbeatManagerGivesEachSubscriberTheTimeSinceTheLastUpdate()
        {
            var manager = new HeartbeatManager();
            var beat = new Beat();
            manager.Subscribe(beat);
            // Subscribing twice still gives one call per update.
            manager.Subscribe(beat);
            // The first update only starts the clock: no subscriber is called.
            manager.Update();
            Assert.Empty(beat.Seen);
            System.Threading.Thread.Sleep(20);
            manager.Update();
            // After 20 ms of sleep the difference is at least 15 ms; the margin allows for a
            // coarse timer.
            Assert.True(Assert.Single(beat.Seen) >= TimeSpan.FromMilliseconds(15));
            manager.Unsubscribe(beat);
            manager.Update();
            Assert.Single(beat.Seen);
        }

        private sealed class Beat : IHeartbeat
        {
            public readonly List<TimeSpan> Seen = new List<TimeSpan>();
            public void OnHeartbeatUpdate(TimeSpan dif) { Seen.Add(dif); }
        }

        [Fact]
        public void UriComparerMatchesAddressesThatDifferOnlyInTheFragment()
        {
            var comparer = new BestHTTP.Caching.UriComparer();
            var a = new Uri("http://127.0.0.1:8080/save?id=1#top");
            var b = new Uri("http://127.0.0.1:8080/save?id=1#bottom");
            // Only the fragment is ignored; the query and the path, including its case, are
            // compared.
            Assert.True(comparer.Equals(a, b));
            Assert.False(comparer.Equals(a, new Uri("http://127.0.0.1:8080/save?id=2")));
            Assert.False(comparer.Equals(a, new Uri("http://127.0.0.1:8080/Save?id=1")));
        }

        [Fact]
        public void HTTPCacheFileLockHandsOutOneLockPerAddressUntilRemoved()
        {
            // HTTPCacheFileLock is not public, so its static methods are called by reflection.
            Type type = typeof(BestHTTP.Caching.UriComparer).Assembly.GetType("BestHTTP.Caching.HTTPCacheFileLock");
            Func<string, Uri, object> call = (name, uri) => type.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { uri });
            var uri = new Uri("http://127.0.0.1/cache/" + Guid.NewGuid().ToString("N"));
            object first = call("Acquire", uri);
            // A new Uri with the same text gets the same lock: locks are keyed by address, not by
            // Uri instance.
            Assert.Same(first, call("Acquire", new Uri(uri.ToString())));
            Assert.NotSame(first, call("Acquire", new Uri(uri + "x")));
            call("Remove", uri);
            // After Remove, the same address is given a new lock.
            Assert.NotSame(first, call("Acquire", uri));
        }

        [Fact]
        public void SignalRMessagesParseTheirFieldsFromADecodedJsonObject()
        {
            IServerMessage call = new MethodCallMessage();
            call.Parse(new Dictionary<string, object> { { "H", "hub" }, { "M", "send" }, { "A", new List<object> { "a", 2 } }, { "S", new Dictionary<string, object> { { "k", "v" } } } });
            var method = (MethodCallMessage)call;
            Assert.Equal(BestHTTP.SignalR.MessageTypes.MethodCall, call.Type);
            Assert.Equal("hub", method.Hub);
            Assert.Equal("send", method.Method);
            Assert.Equal(new object[] { "a", 2 }, method.Arguments);
            Assert.Equal("v", method.State["k"]);

            IServerMessage result = new ResultMessage();
            // An id sent as the string "12" is read as the number 12.
            result.Parse(new Dictionary<string, object> { { "I", "12" }, { "R", 42 } });
            Assert.Equal(BestHTTP.SignalR.MessageTypes.Result, result.Type);
            Assert.Equal(12UL, ((ResultMessage)result).InvocationId);
            Assert.Equal(42, ((ResultMessage)result).ReturnValue);
            Assert.Null(((ResultMessage)result).State);

            IServerMessage failure = new FailureMessage();
            // An "H" of 1 marks the failure as a hub error.
            failure.Parse(new Dictionary<string, object> { { "I", 3 }, { "E", "boom" }, { "H", 1 }, { "T", "at x" } });
            var failed = (FailureMessage)failure;
            Assert.Equal(BestHTTP.SignalR.MessageTypes.Failure, failure.Type);
            Assert.Equal(3UL, failed.InvocationId);
            Assert.Equal("boom", failed.ErrorMessage);
            Assert.True(failed.IsHubError);
            Assert.Equal("at x", failed.StackTrace);

            IServerMessage progress = new ProgressMessage();
            // A progress message's fields sit nested under "P"; the whole number 50 reads back as
            // 50.0.
            progress.Parse(new Dictionary<string, object> { { "P", new Dictionary<string, object> { { "I", 5 }, { "D", 50 } } } });
            Assert.Equal(5UL, ((ProgressMessage)progress).InvocationId);
            Assert.Equal(50d, ((ProgressMessage)progress).Progress);

            IServerMessage data = new DataMessage();
            object payload = new object();
            // A data message keeps the very object it was given instead of reading fields from it.
            data.Parse(payload);
            Assert.Equal(BestHTTP.SignalR.MessageTypes.Data, data.Type);
            Assert.Same(payload, ((DataMessage)data).Data);
        }

        // ---------- BouncyCastle ----------

        [Theory]
        [InlineData("PKCS7", 10)]
        [InlineData("PKCS7", 0)]
        [InlineData("TBC", 10)]
        [InlineData("TBC", 9)]
        [InlineData("TBC", 0)]
        [InlineData("ZeroBytePadding", 10)]
        public void PaddingFillsTheBlockAsThePackageDoesAndCountsThePadBack(string name, int dataLength)
        {
            bc::Org.BouncyCastle.Crypto.Paddings.IBlockCipherPadding padding, packages;
            switch (name)
            {
                case "PKCS7": padding = new Org.BouncyCastle.Crypto.Paddings.Pkcs7Padding(); packages = new bc::Org.BouncyCastle.Crypto.Paddings.Pkcs7Padding(); break;
                case "TBC": padding = new Org.BouncyCastle.Crypto.Paddings.TbcPadding(); packages = new bc::Org.BouncyCastle.Crypto.Paddings.TbcPadding(); break;
                default: padding = new Org.BouncyCastle.Crypto.Paddings.ZeroBytePadding(); packages = new bc::Org.BouncyCastle.Crypto.Paddings.ZeroBytePadding(); break;
            }
            // Init(null): none of these three paddings takes a random source.
            padding.Init(null);
            Assert.Equal(packages.PaddingName, padding.PaddingName);

            byte[] block = new byte[16];
            for (int i = 0; i < dataLength; i++) block[i] = (byte)(i + 1);
            block[15] = 0x55; // what was there before: TBC reads it when there is no data
            // AddPadding writes into the array it is given, so the package pads a copy and both
            // arrays must end up equal. With PKCS7 and 10 data bytes, six bytes of 6 are written;
            // TBC pads with 0xFF after the even byte 10 and with 0x00 after the odd 9.
            byte[] expected = (byte[])block.Clone();
            Assert.Equal(packages.AddPadding(expected, dataLength), padding.AddPadding(block, dataLength));
            Assert.Equal(expected, block);
            // PadCount must give back the pad length exactly: 16 - 10 = 6, or 16 for an empty
            // block.
            Assert.Equal(16 - dataLength, padding.PadCount(block));
        }

        [Fact]
        public void Pkcs7PaddingRejectsAPadThatAddPaddingCannotHaveWritten()
        {
            var padding = new Org.BouncyCastle.Crypto.Paddings.Pkcs7Padding();
            // Every pad byte is checked: the last 3 claims three bytes of 3, but one of them is 2.
            // A pad of 0 is refused, and so is a pad of 4 in a 3-byte block.
            Assert.Throws<bc::Org.BouncyCastle.Crypto.InvalidCipherTextException>(() => padding.PadCount(new byte[] { 1, 2, 3, 2, 3, 3 }));
            Assert.Throws<bc::Org.BouncyCastle.Crypto.InvalidCipherTextException>(() => padding.PadCount(new byte[] { 1, 2, 0 }));
            Assert.Throws<bc::Org.BouncyCastle.Crypto.InvalidCipherTextException>(() => padding.PadCount(new byte[] { 4, 4, 4 }));
        }

        [Fact]
        public void Base64EncodesAndDecodesBytesStringsAndStreams()
        {
            byte[] foobar = Encoding.ASCII.GetBytes("foobar");
            Assert.Equal("Zm9vYmFy", Encoding.ASCII.GetString(Org.BouncyCastle.Utilities.Encoders.Base64.Encode(foobar)));
            // Only bytes 1 to 3, "oob", are encoded.
            Assert.Equal("b29i", Org.BouncyCastle.Utilities.Encoders.Base64.ToBase64String(foobar, 1, 3));
            Assert.Equal(foobar, Org.BouncyCastle.Utilities.Encoders.Base64.Decode("Zm9vYmFy"));
            Assert.Equal(foobar, Org.BouncyCastle.Utilities.Encoders.Base64.Decode(Encoding.ASCII.GetBytes("Zm9vYmFy")));

            var output = new MemoryStream();
            // Five bytes make 8 characters: one full group of four, then one ending in a single
            // "=".
            Assert.Equal(8, Org.BouncyCastle.Utilities.Encoders.Base64.Encode(foobar, 0, 5, output));
            Assert.Equal("Zm9vYmE=", Encoding.ASCII.GetString(output.ToArray()));
            output = new MemoryStream();
            Assert.Equal(5, Org.BouncyCastle.Utilities.Encoders.Base64.Decode("Zm9vYmE=", output));
            Assert.Equal(Encoding.ASCII.GetBytes("fooba"), output.ToArray());
            output = new MemoryStream();
            // "*" is not a Base64 character; the decode throws before writing anything to the
            // output.
            Assert.Throws<FormatException>(() => Org.BouncyCastle.Utilities.Encoders.Base64.Decode("Zm9v*mE=", output));
            Assert.Equal(0, output.Length);
        }

        [Fact]
        public void HeartbeatExtensionWritesItsModeAsOneByteAndParsesItBack()
        {
            var output = new MemoryStream();
            new Org.BouncyCastle.Crypto.Tls.HeartbeatExtension(bc::Org.BouncyCastle.Crypto.Tls.HeartbeatMode.peer_not_allowed_to_send).Encode(output);
            // peer_not_allowed_to_send is written as the single byte 2; the byte 1 parses back as
            // peer_allowed_to_send.
            Assert.Equal(new byte[] { 2 }, output.ToArray());

            var parsed = Org.BouncyCastle.Crypto.Tls.HeartbeatExtension.Parse(new MemoryStream(new byte[] { 1 }));
            Assert.Equal(bc::Org.BouncyCastle.Crypto.Tls.HeartbeatMode.peer_allowed_to_send, parsed.Mode);
            // 3 is not a mode: parsing it raises a fatal illegal_parameter alert, and constructing
            // with 0 is refused as an argument error.
            var alert = Assert.Throws<bc::Org.BouncyCastle.Crypto.Tls.TlsFatalAlert>(() => Org.BouncyCastle.Crypto.Tls.HeartbeatExtension.Parse(new MemoryStream(new byte[] { 3 })));
            Assert.Equal(bc::Org.BouncyCastle.Crypto.Tls.AlertDescription.illegal_parameter, alert.AlertDescription);
            Assert.Throws<ArgumentException>(() => new Org.BouncyCastle.Crypto.Tls.HeartbeatExtension(0));
        }

        [Fact]
        public void WNafL2RMultiplierMultipliesAPointAsThePackageDoes()
        {
            var curve = bc::Org.BouncyCastle.Asn1.Sec.SecNamedCurves.GetByName("secp256k1");
            var multiplier = new Org.BouncyCastle.Math.EC.Multiplier.WNafL2RMultiplier();
            var packages = new bc::Org.BouncyCastle.Math.EC.Multiplier.WNafL2RMultiplier();
            // Scalars from 1 up to N - 1, the largest below the group order. Points are normalized
            // before comparing, since one point has many projective coordinates.
            foreach (string k in new[] { "1", "2", "3", "7", "255", "65537", "123456789012345678901234567890", curve.N.Subtract(BcBigInteger.One).ToString() })
            {
                var scalar = new BcBigInteger(k);
                var point = multiplier.Multiply(curve.G, scalar).Normalize();
                Assert.Equal(packages.Multiply(curve.G, scalar).Normalize(), point);
                Assert.Equal(curve.G.Multiply(scalar).Normalize(), point);
            }
        }

        [Fact]
        public void DerOctetStringParserGivesTheOctetsOfItsDefiniteLengthStream()
        {
            byte[] input = { 1, 2, 3, 4, 99 };
            var source = new MemoryStream(input);
            // The parser reads only the first 4 bytes; the 99 after them stays in the source.
            var parser = NewDerOctetStringParser(source, 4);
            var octets = (bc::Org.BouncyCastle.Asn1.DerOctetString)parser.ToAsn1Object();
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, octets.GetOctets());
            Assert.Equal(99, source.ReadByte());

            parser = NewDerOctetStringParser(new MemoryStream(input), 3);
            // One byte read from the octet stream leaves only 2 and 3 for ToAsn1Object.
            var stream = parser.GetOctetStream();
            Assert.Equal(1, stream.ReadByte());
            Assert.Equal(new byte[] { 2, 3 }, ((bc::Org.BouncyCastle.Asn1.DerOctetString)parser.ToAsn1Object()).GetOctets());
            // A length of 9 over 5 bytes of input runs out, and ToAsn1Object throws.
            Assert.Throws<InvalidOperationException>(() => NewDerOctetStringParser(new MemoryStream(input), 9).ToAsn1Object());
        }

        private static Org.BouncyCastle.Asn1.DerOctetStringParser NewDerOctetStringParser(Stream source, int length)
        {
            // DefiniteLengthInputStream and both constructors are not public, so both objects are
            // made by reflection.
            Type lengthStream = typeof(UnityEngine.GameObject).Assembly.GetType("Org.BouncyCastle.Asn1.DefiniteLengthInputStream", true);
            object stream = Activator.CreateInstance(lengthStream, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { source, length }, null);
            return (Org.BouncyCastle.Asn1.DerOctetStringParser)Activator.CreateInstance(typeof(Org.BouncyCastle.Asn1.DerOctetStringParser),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { stream }, null);
        }

        [Fact]
        public void BerSetParserReadsTheSetsElementsInOrder()
        {
            // The set's contents are three DER integers, 3, 1 and 2, encoded one after another.
            byte[] contents = new[] { 3, 1, 2 }.SelectMany(i => new bc::Org.BouncyCastle.Asn1.DerInteger(i).GetEncoded()).ToArray();
            var parser = (Org.BouncyCastle.Asn1.BerSetParser)Activator.CreateInstance(typeof(Org.BouncyCastle.Asn1.BerSetParser),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new bc::Org.BouncyCastle.Asn1.Asn1StreamParser(contents) }, null);
            // One element is read first; ToAsn1Object then builds the set from the rest, 1 and 2,
            // in stream order and not sorted.
            Assert.Equal(3, ((bc::Org.BouncyCastle.Asn1.DerInteger)parser.ReadObject()).IntValueExact);
            var set = (bc::Org.BouncyCastle.Asn1.Asn1Set)parser.ToAsn1Object();
            Assert.Equal(new[] { 1, 2 }, set.ToArray().Select(e => ((bc::Org.BouncyCastle.Asn1.DerInteger)e).IntValueExact));
        }

        [Fact]
        public void Asn1VerifierFactoryChecksASignatureThatSigResultCollected()
        {
            var generator = new bc::Org.BouncyCastle.Crypto.Generators.ECKeyPairGenerator();
            generator.Init(new bc::Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters(bc::Org.BouncyCastle.Asn1.Sec.SecObjectIdentifiers.SecP256r1, new BcSecureRandom()));
            var keys = generator.GenerateKeyPair();
            byte[] message = Encoding.UTF8.GetBytes("save slot 1");

            var signer = bc::Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA256WITHECDSA");
            signer.Init(true, keys.Private);
            signer.BlockUpdate(message, 0, message.Length);
            // SigResult is not public; it is made by reflection around the signer that has been
            // fed the message.
            Type sigResult = typeof(Org.BouncyCastle.Crypto.Operators.Asn1VerifierFactory).Assembly.GetType("Org.BouncyCastle.Crypto.Operators.SigResult", true);
            var result = (bc::Org.BouncyCastle.Crypto.IBlockResult)Activator.CreateInstance(sigResult, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { signer }, null);
            byte[] buffer = new byte[200];
            // Collect writes the signature after five untouched bytes of the buffer and returns
            // its length.
            int length = result.Collect(buffer, 5);
            byte[] signature = buffer.Skip(5).Take(length).ToArray();

            Func<bc::Org.BouncyCastle.Crypto.IVerifierFactory, byte[], bool> verify = (factory, data) =>
            {
                var calculator = factory.CreateCalculator();
                calculator.Stream.Write(data, 0, data.Length);
                // IsVerified reads the signature from the buffer at that same offset and length.
                return ((bc::Org.BouncyCastle.Crypto.IVerifier)calculator.GetResult()).IsVerified(buffer, 5, length);
            };
            var byName = new Org.BouncyCastle.Crypto.Operators.Asn1VerifierFactory("SHA256WITHECDSA", keys.Public);
            Assert.True(verify(byName, message));
            Assert.False(verify(byName, Encoding.UTF8.GetBytes("save slot 2")));
            var provider = new Org.BouncyCastle.Crypto.Operators.Asn1VerifierFactoryProvider(keys.Public);
            Assert.Contains("SHA256WITHECDSA", provider.SignatureAlgNames.Cast<string>());
            // A factory made from the first one's algorithm details verifies the same signature.
            Assert.True(verify(provider.CreateVerifierFactory(byName.AlgorithmDetails), message));
            var calc = byName.CreateCalculator();
            calc.Stream.Write(message, 0, message.Length);
            // The signature copied out of the buffer also verifies, through the overload that
            // takes the whole array.
            Assert.True(((bc::Org.BouncyCastle.Crypto.IVerifier)calc.GetResult()).IsVerified(signature));
        }

        [Fact]
        public void TlsDssSignerSignsAHashDeterministicallyAndVerifiesIt()
        {
            var parameters = new bc::Org.BouncyCastle.Crypto.Generators.DsaParametersGenerator();
            // 512-bit parameters keep the generation of DSA parameters short in a test.
            parameters.Init(512, 80, new BcSecureRandom());
            var generator = new bc::Org.BouncyCastle.Crypto.Generators.DsaKeyPairGenerator();
            generator.Init(new bc::Org.BouncyCastle.Crypto.Parameters.DsaKeyGenerationParameters(new BcSecureRandom(), parameters.GenerateParameters()));
            var keys = generator.GenerateKeyPair();
            var signer = new Org.BouncyCastle.Crypto.Tls.TlsDssSigner();
            signer.Init(new Tls12Context());
            var algorithm = new bc::Org.BouncyCastle.Crypto.Tls.SignatureAndHashAlgorithm(bc::Org.BouncyCastle.Crypto.Tls.HashAlgorithm.sha256, bc::Org.BouncyCastle.Crypto.Tls.SignatureAlgorithm.dsa);
            byte[] hash = bc::Org.BouncyCastle.Security.DigestUtilities.CalculateDigest("SHA-256", Encoding.UTF8.GetBytes("handshake"));

            byte[] signature = signer.GenerateRawSignature(algorithm, keys.Private, hash);
            Assert.Equal(signature, signer.GenerateRawSignature(algorithm, keys.Private, hash));
            Assert.True(signer.VerifyRawSignature(algorithm, signature, keys.Public, hash));
            // Flipping one bit of the hash makes the same signature fail.
            hash[0] ^= 1;
            Assert.False(signer.VerifyRawSignature(algorithm, signature, keys.Public, hash));
            Assert.True(signer.IsValidPublicKey(keys.Public));
            // An Ed25519 key is of the wrong kind for DSS.
            Assert.False(signer.IsValidPublicKey(new bc::Org.BouncyCastle.Crypto.Parameters.Ed25519PublicKeyParameters(new byte[32], 0)));
        }

        /// <summary>
        /// A TLS 1.2 client context with a random generator; its other members return null or
        /// throw.
        /// </summary>
        private sealed class Tls12Context : bc::Org.BouncyCastle.Crypto.Tls.TlsContext
        {
            public bc::Org.BouncyCastle.Crypto.Prng.IRandomGenerator NonceRandomGenerator => null;
            public BcSecureRandom SecureRandom { get; } = new BcSecureRandom();
            public bc::Org.BouncyCastle.Crypto.Tls.SecurityParameters SecurityParameters => null;
            public bool IsServer => false;
            public bc::Org.BouncyCastle.Crypto.Tls.ProtocolVersion ClientVersion => bc::Org.BouncyCastle.Crypto.Tls.ProtocolVersion.TLSv12;
            public bc::Org.BouncyCastle.Crypto.Tls.ProtocolVersion ServerVersion => bc::Org.BouncyCastle.Crypto.Tls.ProtocolVersion.TLSv12;
            public bc::Org.BouncyCastle.Crypto.Tls.TlsSession ResumableSession => null;
            public object UserObject { get; set; }
            public byte[] ExportKeyingMaterial(string asciiLabel, byte[] context_value, int length) { throw new NotSupportedException(); }
        }

        [Fact]
        public void LegacyTlsClientsAuthenticationAsksTheVerifierAboutTheServersCertificate()
        {
            var verifier = new Verifier();
            var target = new Uri("https://127.0.0.1/");
            var hosts = new List<string> { "127.0.0.1" };
            var client = new Org.BouncyCastle.Crypto.Tls.LegacyTlsClient(target, verifier, null, hosts);
            // The host names list is kept as the same instance.
            Assert.Same(hosts, client.HostNames);
            var authentication = client.GetAuthentication();
            Assert.IsType<Org.BouncyCastle.Crypto.Tls.LegacyTlsAuthentication>(authentication);

            // An empty chain is handed to the verifier together with the target address.
            authentication.NotifyServerCertificate(bc::Org.BouncyCastle.Crypto.Tls.Certificate.EmptyChain);
            Assert.Equal(target, verifier.AskedAbout);
            verifier.Answer = false;
            // When the verifier answers false, authentication ends with a user_canceled alert.
            var alert = Assert.Throws<bc::Org.BouncyCastle.Crypto.Tls.TlsFatalAlert>(() => authentication.NotifyServerCertificate(bc::Org.BouncyCastle.Crypto.Tls.Certificate.EmptyChain));
            Assert.Equal(bc::Org.BouncyCastle.Crypto.Tls.AlertDescription.user_canceled, alert.AlertDescription);
            // No client credentials are offered.
            Assert.Null(authentication.GetClientCredentials(null));
        }

        private sealed class Verifier : Org.BouncyCastle.Crypto.Tls.ICertificateVerifyer
        {
            public bool Answer = true;
            public Uri AskedAbout;
            public bool IsValid(Uri serverUri, bc::Org.BouncyCastle.Asn1.X509.X509CertificateStructure[] certs)
            {
                AskedAbout = serverUri;
                Assert.Empty(certs);
                return Answer;
            }
        }

        [Fact]
        public void RsaKeyGenerationParametersAreEqualWhenExponentAndCertaintyMatch()
        {
            var random = new BcSecureRandom();
            // a and b differ in strength (2048 against 1024) and in their random source, yet are
            // equal: equality and the hash code look only at exponent and certainty.
            var a = new Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters(BcBigInteger.ValueOf(65537), random, 2048, 80);
            var b = new Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters(BcBigInteger.ValueOf(65537), new BcSecureRandom(), 1024, 80);
            Assert.Equal(BcBigInteger.ValueOf(65537), a.PublicExponent);
            Assert.Equal(80, a.Certainty);
            Assert.Equal(2048, a.Strength);
            Assert.True(a.Equals(b));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
            Assert.False(a.Equals(new Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters(BcBigInteger.ValueOf(65537), random, 2048, 81)));
            Assert.False(a.Equals(new Org.BouncyCastle.Crypto.Parameters.RsaKeyGenerationParameters(BcBigInteger.Three, random, 2048, 80)));
            // Equals(null) is false rather than throwing.
            Assert.False(a.Equals(null));
        }

        [Fact]
        public void Adler32SumsBytesAsZlibDoes()
        {
            // Adler32 and its adler32 method are not public, so they are called by reflection.
            Type type = typeof(Org.BouncyCastle.Crypto.Tls.NameType).Assembly.GetType("Org.BouncyCastle.Utilities.Zlib.Adler32", true);
            object adler = Activator.CreateInstance(type, true);
            MethodInfo sum = type.GetMethod("adler32", BindingFlags.Instance | BindingFlags.NonPublic);
            Func<long, byte[], int, int, long> adler32 = (start, bytes, index, length) => (long)sum.Invoke(adler, new object[] { start, bytes, index, length });
            Assert.Equal(0x11E60398L, adler32(1, Encoding.ASCII.GetBytes("Wikipedia"), 0, 9));
            // Only the "a" (97) is summed: s1 = 1 + 97 = 98 = 0x62 and s2 = 0 + 98 = 0x62, giving
            // 0x00620062.
            Assert.Equal(0x00620062L, adler32(1, Encoding.ASCII.GetBytes("xa"), 1, 1));
            // A null buffer gives 1, whatever the start value.
            Assert.Equal(1L, adler32(7, null, 0, 0));
            // Past one block of 5552 bytes the sums are reduced in between, and agree with a byte-by-byte sum.
            byte[] big = Enumerable.Range(0, 20000).Select(i => (byte)(255 - i % 7)).ToArray();
            long s1 = 1, s2 = 0;
            foreach (byte x in big) { s1 = (s1 + x) % 65521; s2 = (s2 + s1) % 65521; }
            Assert.Equal((s2 << 16) | s1, adler32(1, big, 0, big.Length));
        }

        [Theory]
        [InlineData("hello hello hello")]
        [InlineData("The storehouse holds raw materials; the line of stands turns them into cars, car after car after car after car.")]
        public void InfCodesDecodesAFixedHuffmanBlock(string text)
        {
            // A zlib stream of one block of deflate's fixed codes: the 2-byte zlib header and the block's
            // 3-bit header are InfBlocks' part, the codes that follow InfCodes', the 4-byte Adler-32 trailer no one's here.
            byte[] original = Encoding.ASCII.GetBytes(text);
            var compressed = new MemoryStream();
            using (var zlib = new ZLibStream(compressed, CompressionLevel.Fastest, true)) zlib.Write(original, 0, original.Length);
            // Skipping the 2-byte zlib header puts the deflate block's first byte at index 0.
            byte[] block = compressed.ToArray().Skip(2).ToArray();
            Assert.Equal(3, block[0] & 7); // final block, fixed Huffman codes

            Assembly game = typeof(Org.BouncyCastle.Crypto.Tls.NameType).Assembly;
            Assembly package = typeof(bc::Org.BouncyCastle.Utilities.Zlib.ZStream).Assembly;
            Type infTree = package.GetType("Org.BouncyCastle.Utilities.Zlib.InfTree", true);
            Func<string, object> fixedTable = name => infTree.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
            Type infBlocks = typeof(UnityEngine.GameObject).Assembly.GetType("Org.BouncyCastle.Utilities.Zlib.InfBlocks", true);
            object blocks = Activator.CreateInstance(infBlocks, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { 32768 }, null);
            // block[0] >> 3 drops the block's 3-bit header, which is InfBlocks' part; 8 - 3 = 5
            // bits of that byte are left.
            infBlocks.GetField("AAAAAB", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(blocks, block[0] >> 3);
            infBlocks.GetField("BBBBB", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(blocks, 5);
            // Input starts at byte 1, because byte 0 was given to InfBlocks above.
            var z = new bc::Org.BouncyCastle.Utilities.Zlib.ZStream { next_in = block, next_in_index = 1, avail_in = block.Length - 1, next_out = new byte[1000], next_out_index = 0, avail_out = 1000 };

            Type infCodes = game.GetType("Org.BouncyCastle.Utilities.Zlib.InfCodes", true);
            object codes = Activator.CreateInstance(infCodes, true);
            // 9 and 5 are the bit widths of deflate's fixed literal/length and distance tables,
            // which are taken from the package's InfTree.
            infCodes.GetMethod("init", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(codes, new object[] { 9, 5, fixedTable("fixed_tl"), 0, fixedTable("fixed_td"), 0, z });
            int status = (int)infCodes.GetMethod("proc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(codes, new object[] { blocks, z, 0 });
            Assert.Equal(1, status); // Z_STREAM_END: the block's end code was read
            Assert.Equal(text, Encoding.ASCII.GetString(z.next_out, 0, z.next_out_index));
            Assert.Equal(4, z.avail_in); // the trailer is left unread
        }

        // ---------- I2 Localization ----------

        [Fact]
        public void RTLFixerShapesAndReversesALineOfArabic()
        {
            // سلام: seen (initial), lam-alef (final ligature), meem (after alef: alone), in visual order.
            Assert.Equal("\u0645\uFEFC\uFEB3", RTLFixer.Fix("\u0633\u0644\u0627\u0645"));
            // A number keeps its reading order, in Hindu digits.
            Assert.Equal("\u0661\u0662 \u0645\uFEFC\uFEB3", RTLFixer.Fix("\u0633\u0644\u0627\u0645 12"));
            // Each line is fixed on its own.
            Assert.Equal("\u0645\uFEFC\uFEB3" + Environment.NewLine + "\uFE8E\uFE91", RTLFixer.Fix("\u0633\u0644\u0627\u0645\n\u0628\u0627"));
        }

        [Fact]
        public void LocalizationReaderReadsACsvLineWithQuotedFields()
        {
            // Quoted fields may hold the separator, doubled quotes and a newline; an empty field
            // stays an empty string.
            var rows = LocalizationReader.ReadCSV("Key,Type,English\nhello,Text,\"Hi, \"\"you\"\"\"\nbye,,\"two\nlines\"");
            Assert.Equal(3, rows.Count);
            Assert.Equal(new[] { "Key", "Type", "English" }, rows[0]);
            Assert.Equal(new[] { "hello", "Text", "Hi, \"you\"" }, rows[1]);
            Assert.Equal(new[] { "bye", "", "two\nlines" }, rows[2]);
            // The separator can be given: ";" here, with a quoted ";" kept inside the field.
            Assert.Equal(new[] { "a", "b;c" }, Assert.Single(LocalizationReader.ReadCSV("a;\"b;c\"", ';')));
        }

        [Fact]
        public void LocalizationReaderReadsATextAssetLine()
        {
            string key, value, category, comment, type;
            // Backslashes in the key become slashes, <\n> in the value becomes a CRLF break,
            // [Text] gives the type, and the text after // is the comment.
            Assert.True(LocalizationReader.TextAsset_ReadLine("[Text]Menu\\Play = Play<\\n>now // on the start screen", out key, out value, out category, out comment, out type));
            Assert.Equal("Menu/Play", key);
            Assert.Equal("Play\r\nnow", value);
            Assert.Equal("Text", type);
            Assert.Equal("on the start screen", comment);
            // A line with no "=" is not an entry.
            Assert.False(LocalizationReader.TextAsset_ReadLine("no equals sign", out key, out value, out category, out comment, out type));
        }

        // ---------- AdColony ----------

        [Fact]
        public void AdColonyZoneReadsItsTableAndWritesItBackAsJson()
        {
            // The table mixes kinds: flags as "1"/"0" strings, a long, a count as a string and a
            // double amount; each is read into its typed property.
            var zone = new AdColony.Zone(new Hashtable { { "zone_id", "vz1" }, { "type", "1" }, { "enabled", "1" }, { "rewarded", "0" }, { "views_per_reward", 3L }, { "views_until_reward", "2" }, { "reward_amount", 5.0 }, { "reward_name", "coins" } });
            Assert.Equal("vz1", zone.Identifier);
            Assert.Equal(AdColony.AdZoneType.Native, zone.Type);
            Assert.True(zone.Enabled);
            Assert.False(zone.Rewarded);
            Assert.Equal(3, zone.ViewsPerReward);
            Assert.Equal(2, zone.ViewsUntilReward);
            Assert.Equal(5, zone.RewardAmount);
            Assert.Equal("coins", zone.RewardName);

            var table = Newtonsoft.Json.JsonConvert.DeserializeObject<Hashtable>(zone.toJsonString());
            // Flags are written back as "1" and "0" strings, so the JSON reads back into an equal
            // zone.
            Assert.Equal("1", table["enabled"]);
            Assert.Equal("0", table["rewarded"]);
            var back = new AdColony.Zone(table);
            Assert.Equal(new object[] { "vz1", AdColony.AdZoneType.Native, true, false, 3, 2, 5, "coins" },
                new object[] { back.Identifier, back.Type, back.Enabled, back.Rewarded, back.ViewsPerReward, back.ViewsUntilReward, back.RewardAmount, back.RewardName });
        }

        [Fact]
        public void AdColonyInterstitialAdTakesOnlyTheKeysGiven()
        {
            // Keys missing from the table leave their properties unset, so Id stays null.
            var ad = new AdColony.InterstitialAd(new Hashtable { { "zone_id", "vz1" }, { "expired", true } });
            Assert.Equal("vz1", ad.ZoneId);
            Assert.True(ad.Expired);
            Assert.Null(ad.Id);
            // Only the keys given are changed: ZoneId stays, and the string "false" is read as
            // false.
            ad.UpdateValues(new Hashtable { { "expired", "false" } });
            Assert.Equal("vz1", ad.ZoneId);
            Assert.False(ad.Expired);
            // A null table changes nothing.
            ad.UpdateValues(null);
            Assert.Equal("vz1", ad.ZoneId);
        }
    }

    /// <summary>The library pieces that live on game objects or write to the engine's log.</summary>
    [Collection("engine")]
    public class LibraryPieceEngineTests
    {
        [Fact]
        public void LocalizationParamsManagerSetsAParameterInPlaceAndGivesItBack()
        {
            Player.Fresh();
            var manager = new UnityEngine.GameObject("params").AddComponent<LocalizationParamsManager>();
            manager.SetParameterValue("COUNT", "1");
            manager.SetParameterValue("NAME", "Ann", false);
            manager.SetParameterValue("COUNT", "2");
            // Setting COUNT again replaces it in place, so there are still two parameters.
            Assert.Equal(2, manager._Params.Count);
            Assert.Equal("2", ((ILocalizationParamsManager)manager).GetParameterValue("COUNT"));
            Assert.Equal("Ann", manager.GetParameterValue("NAME"));
            // A parameter never set gives null.
            Assert.Null(manager.GetParameterValue("MISSING"));
        }

        [Fact]
        public void SetLanguageDropdownListsTheLanguagesAndSetsThePickedOne()
        {
            Player.Fresh();
            string before = LocalizationManager.CurrentLanguage;
            // Sources and the current language are static; finally removes this source and
            // restores the language so later tests are unaffected.
            var source = new LanguageSourceData { Languages = { "English", "French" } };
            LocalizationManager.Sources.Add(source);
            try
            {
                LocalizationManager.CurrentLanguage = "French";
                var go = new UnityEngine.GameObject("languages");
                var dropdown = go.AddComponent<UnityEngine.UI.Dropdown>();
                // Added after the Dropdown, SetLanguageDropdown fills its options and selects the
                // current language, French at index 1.
                go.AddComponent<SetLanguageDropdown>();
                Assert.Equal(new[] { "English", "French" }, dropdown.options.Select(o => o.text));
                Assert.Equal(1, dropdown.value);
                dropdown.value = 0;
                Assert.Equal("English", LocalizationManager.CurrentLanguage);

                var button = go.AddComponent<SetLanguage>();
                // A language that no source has is ignored, and the current one stays English.
                button._Language = "Klingon";
                button.ApplyLanguage();
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                button._Language = "French";
                button.ApplyLanguage();
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
            }
            finally
            {
                LocalizationManager.Sources.Remove(source);
                LocalizationManager.CurrentLanguage = before;
            }
        }

        [Fact]
        public void DebugConsoleKeepsEachLoggedMessageOnce()
        {
            Player.Fresh();
            var console = new UnityEngine.GameObject("console").AddComponent<Assets.SimpleAndroidNotifications.Helpers.DebugConsole>();
            try
            {
                console.Subscribe();
                UnityEngine.Debug.Log("stand 3 built");
                // The message appears once, followed by two newlines.
                Assert.Equal("stand 3 built" + Environment.NewLine + Environment.NewLine, console.GetLogs());
            }
            finally
            {
                // The handler is removed in finally, so later log messages do not reach this
                // console.
                UnityEngine.Application.logMessageReceived -= console.HandleLog;
            }
        }

        [Fact]
        public void EventDescriptorCallsEachCallbackAndReportsOneThatThrows()
        {
            Player.Fresh();
            Type type = typeof(BestHTTP.SocketIO.Error).Assembly.GetType("BestHTTP.SocketIO.Events.EventDescriptor", true);
            var calls = new List<string>();
            BestHTTP.SocketIO.Events.SocketIOCallback first = (s, p, args) => calls.Add("first " + args[0]);
            // The first argument, true, makes the descriptor call-once, which the assertion on the
            // emptied callback list checks.
            object once = Activator.CreateInstance(type, true, false, first);
            var callbacks = (List<BestHTTP.SocketIO.Events.SocketIOCallback>)type.GetProperty("Callbacks").GetValue(once);
            callbacks.Add((s, p, args) => { throw new InvalidOperationException("broken handler"); });
            callbacks.Add((s, p, args) => calls.Add("third"));
            var socket = new BestHTTP.SocketIO.Socket();
            MethodInfo call = type.GetMethod("Call");
            // The second callback throws; the third still runs, and the throw is recorded on the
            // socket as a User error.
            call.Invoke(once, new object[] { socket, new BestHTTP.SocketIO.Packet(), new object[] { 7 } });
            Assert.Equal(new[] { "first 7", "third" }, calls);
            var error = Assert.Single(socket.Errors);
            Assert.Equal(BestHTTP.SocketIO.SocketIOErrors.User, error.Key);
            Assert.StartsWith("broken handler", error.Value);
            Assert.Empty(callbacks); // only once: every callback is dropped after its call

            // Made with false, the descriptor keeps its callback and runs it on every call.
            object always = Activator.CreateInstance(type, false, false, first);
            call.Invoke(always, new object[] { socket, new BestHTTP.SocketIO.Packet(), new object[] { 8 } });
            call.Invoke(always, new object[] { socket, new BestHTTP.SocketIO.Packet(), new object[] { 9 } });
            Assert.Equal(new[] { "first 7", "third", "first 8", "first 9" }, calls);
        }
    }
}
