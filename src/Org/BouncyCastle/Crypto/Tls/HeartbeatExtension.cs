/*
 * Holds one validated heartbeat mode byte and converts it to and from its one-byte wire form. Each
 * static parse method reads a single byte from the stream and checks it with
 * HeartbeatMode.IsValid. On failure it throws a TlsFatalAlert carrying the alert code fixed in
 * that method; otherwise it passes the byte to the constructor. The encode methods write that byte
 * back out unchanged, and the accessor methods and the Mode property return it. The constructor
 * repeats the validity check and the field is readonly, so every instance holds a mode that passed
 * IsValid and never changes.
 */
using System;
using System.IO;

namespace Org.BouncyCastle.Crypto.Tls
{
    public class HeartbeatExtension
    {
        /// <summary>
        /// Set only in the constructor, after HeartbeatMode.IsValid has accepted it. Because it is
        /// readonly, encoding and reading it never need a new check. Being protected, subclasses
        /// can read it but cannot reassign it outside a constructor.
        /// </summary>
        protected readonly byte mode;

        /// <summary>
        /// Reads exactly one byte, then validates it. An invalid byte raises TlsFatalAlert with
        /// code 219, because unchecked((byte)(-37)) wraps to 256 - 37 = 219. A valid byte goes to
        /// the constructor, whose own check then passes.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert219(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-37)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Same read, check and construct sequence as Parse. Only the alert differs:
        /// unchecked((byte)(-2)) wraps to 256 - 2 = 254.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert254(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-2)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Writes the mode as one unsigned byte, the same output as Encode. Feeding that byte back
        /// through any parse method yields an equal mode.
        /// </summary>
        public virtual void EncodeVariant1(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <exception cref="IOException"/>
        /// <summary>Encode this <c>HeartbeatExtension</c> to a <c>Stream</c>.</summary>
        /// <param name="output">a <c>Stream</c> to encode this object to.</param>
        public virtual void Encode(Stream output)
        {
            // Exactly one byte is written with no length prefix, which matches the single
            // ReadUint8 in Parse.
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant2(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <summary>
        /// Returns the stored byte unchanged, the same value as the Mode property.
        /// </summary>
        public virtual byte GetModeVariant1()
        {
            return mode;
        }

        public virtual void EncodeVariant3(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant4(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant5(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant6(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <summary>
        /// Invalid input raises alert 247, since (byte)(-9) wraps to 256 - 9 = 247.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert247(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-9)));
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant2()
        {
            return mode;
        }

        /// <exception cref="IOException"/>
        public static HeartbeatExtension Parse(Stream input)
        {
            // Checking here turns a bad wire byte into TlsFatalAlert(47) before the constructor
            // runs. Without this check, the constructor would throw ArgumentException instead, and
            // callers that handle TlsFatalAlert would not catch it.
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)47);
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant3()
        {
            return mode;
        }

        public virtual byte GetModeVariant4()
        {
            return mode;
        }

        /// <summary>
        /// Uses alert code 3 directly; no wraparound is involved.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert3(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)3);
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Alert code is 170, since (byte)(-86) wraps to 256 - 86 = 170.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert170(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-86)));
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant5()
        {
            return mode;
        }

        public virtual byte GetModeVariant6()
        {
            return mode;
        }

        public virtual void EncodeVariant7(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <summary>
        /// Rejects invalid modes with alert 65.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert65(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)65);
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Alert code is 189: (byte)(-67) wraps to 256 - 67 = 189.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert189(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-67)));
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant7()
        {
            return mode;
        }

        public virtual byte GetModeVariant8()
        {
            return mode;
        }

        /// <summary>
        /// Behaves exactly like ParseWithAlert65, including the alert code.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert65Alt(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)65);
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant9()
        {
            return mode;
        }

        public virtual byte GetModeVariant10()
        {
            return mode;
        }

        /// <summary>
        /// Uses alert code 17 directly.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert17(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)17);
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Uses alert code 38 directly.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert38(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)38);
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Alert code is 245: (byte)(-11) wraps to 256 - 11 = 245.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert245(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-11)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Alert code is 195: (byte)(-61) wraps to 256 - 61 = 195.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert195(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-61)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Produces the same alert 254 as ParseWithAlert254, from the same (byte)(-2).
        /// </summary>
        public static HeartbeatExtension ParseWithAlert254Alt(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-2)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Direct construction with an invalid mode throws ArgumentException naming the mode
        /// parameter, not a TlsFatalAlert. That is why the parse methods validate first, so that
        /// input read from the stream is rejected with an alert instead.
        /// </summary>
        public HeartbeatExtension(byte mode)
        {
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new ArgumentException("not a valid HeartbeatMode value", "mode");
            }
            this.mode = mode;
        }

        public virtual void EncodeVariant8(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <summary>
        /// Uses alert code 12 directly.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert12(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)12);
            }
            return new HeartbeatExtension(mode);
        }

        public virtual void EncodeVariant9(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant10(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual byte GetModeVariant11()
        {
            return mode;
        }

        /// <summary>
        /// Alert code is 203: (byte)(-53) wraps to 256 - 53 = 203.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert203(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-53)));
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Uses alert code 34 directly.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert34(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)34);
            }
            return new HeartbeatExtension(mode);
        }

        /// <summary>
        /// Read-only view of the validated mode; it is virtual, so a subclass can override what it
        /// reports.
        /// </summary>
        public virtual byte Mode => mode;

        /// <summary>
        /// Alert code is 220: (byte)(-36) wraps to 256 - 36 = 220.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert220(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert(unchecked((byte)(-36)));
            }
            return new HeartbeatExtension(mode);
        }

        public virtual byte GetModeVariant12()
        {
            return mode;
        }

        /// <summary>
        /// Uses alert code 56 directly.
        /// </summary>
        public static HeartbeatExtension ParseWithAlert56(Stream input)
        {
            byte mode = TlsUtilities.ReadUint8(input);
            if (!HeartbeatMode.IsValid(mode))
            {
                throw new TlsFatalAlert((byte)56);
            }
            return new HeartbeatExtension(mode);
        }

        public virtual void EncodeVariant11(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual byte GetModeVariant13()
        {
            return mode;
        }

        public virtual byte GetModeVariant14()
        {
            return mode;
        }

        public virtual void EncodeVariant12(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant13(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        public virtual void EncodeVariant14(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }

        /// <summary>
        /// Writes the same single byte as Encode.
        /// </summary>
        public virtual void EncodeVariant15(Stream output)
        {
            TlsUtilities.WriteUint8(mode, output);
        }
    }
}
