/*
 * Holds the settings for generating an RSA key pair: a public exponent and a certainty value kept
 * here, plus the random source and strength handed to the KeyGenerationParameters base
 * constructor. Instances cannot change once built, since both fields are readonly and no member
 * writes them. Equality and hashing look only at the certainty and the public exponent, so two
 * instances with different random sources or strengths can still compare equal and share a hash
 * code. Most of the other members are plain getters for one of the two fields, or they repeat the
 * same hash or comparison logic.
 */
using Org.BouncyCastle.Math; using Org.BouncyCastle.Security; using System; using System.Collections.Generic; using System.Linq; using System.Text; namespace Org.BouncyCastle.Crypto.Parameters { public class RsaKeyGenerationParameters : KeyGenerationParameters {
        /// <summary>
        /// Set once by the constructor and never replaced. The equality and hash members
        /// dereference it, so a null value here makes those calls throw NullReferenceException.
        /// </summary>
        private readonly BigInteger publicExponent;
        /// <summary>
        /// Stored exactly as passed, with no range check, so zero or negative values are accepted
        /// here.
        /// </summary>
        private readonly int certainty;
        /// <summary>
        /// Gives the same result as the Equals override. It returns false when obj is null or not
        /// an RsaKeyGenerationParameters, and otherwise true only when both the certainty and the
        /// public exponent match.
        /// </summary>
        public bool __BB_OBFUSCATOR_BAABBB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Returns the stored BigInteger reference itself, the same value the PublicExponent
        /// property returns.
        /// </summary>
        public BigInteger __BB_OBFUSCATOR_BBABAB() {
            return this.publicExponent;
        }
        /// <summary>
        /// Gives the same number as GetHashCode for a given instance, so the two can be used
        /// interchangeably.
        /// </summary>
        public int __BB_OBFUSCATOR_BABBB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_BABBAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        /// <summary>
        /// Virtual, so a subclass may override it. The base body matches the Equals override.
        /// </summary>
        public virtual bool __BB_OBFUSCATOR_BBAAAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Only the public exponent and certainty are stored here, while random and strength go to
        /// the base class. No argument is checked, so a null exponent is accepted and only fails
        /// later when equality or hashing dereferences it.
        /// </summary>
        public RsaKeyGenerationParameters(BigInteger publicExponent, SecureRandom random, int strength, int certainty) : base(random, strength) {
            this.publicExponent = publicExponent;
            this.certainty = certainty;
        }
        public int __BB_OBFUSCATOR_ABBBAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public BigInteger __BB_OBFUSCATOR_AABBAB() {
            return this.publicExponent;
        }
        public BigInteger __BB_OBFUSCATOR_BAAB() {
            return this.publicExponent;
        }
        /// <summary>
        /// Virtual copy of the GetHashCode logic. An override in a subclass changes only this
        /// member, not GetHashCode itself.
        /// </summary>
        public virtual int __BB_OBFUSCATOR_ABAAAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_AABABB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public bool __BB_OBFUSCATOR_ABBAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_ABBAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public int __BB_OBFUSCATOR_ABABBB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        /// <summary>
        /// Another getter for the same exponent reference, with no computation.
        /// </summary>
        public BigInteger __BB_OBFUSCATOR_BABBBB() {
            return this.publicExponent;
        }
        /// <summary>
        /// Returns the raw certainty, identical to the Certainty property.
        /// </summary>
        public int __BB_OBFUSCATOR_BABB() {
            return this.certainty;
        }
        public bool __BB_OBFUSCATOR_BBBBAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public int __BB_OBFUSCATOR_BBAABB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_AAAABB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public BigInteger __BB_OBFUSCATOR_BBBAB() {
            return this.publicExponent;
        }
        public int __BB_OBFUSCATOR_BBABBB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public virtual int __BB_OBFUSCATOR_BBBBBB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_AABAAAB() {
            return this.certainty;
        }
        public virtual int __BB_OBFUSCATOR_BABAAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_BBB() {
            return this.certainty;
        }
        public BigInteger __BB_OBFUSCATOR_BAABB() {
            return this.publicExponent;
        }
        public bool __BB_OBFUSCATOR_ABBB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public int __BB_OBFUSCATOR_BBBBB() {
            return this.certainty;
        }
        public int __BB_OBFUSCATOR_ABAAAB() {
            return this.certainty;
        }
        /// <summary>
        /// Computes the same XOR of the certainty and exponent hashes as GetHashCode, so it yields
        /// the same value for the same instance.
        /// </summary>
        public int __BB_OBFUSCATOR_AAAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public bool __BB_OBFUSCATOR_ABAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_BABABB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public BigInteger __BB_OBFUSCATOR_BBAAAB() {
            return this.publicExponent;
        }
        public bool __BB_OBFUSCATOR_BBAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public BigInteger __BB_OBFUSCATOR_BBBAAB() {
            return this.publicExponent;
        }
        public bool __BB_OBFUSCATOR_ABABAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_BABAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_AABB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public BigInteger __BB_OBFUSCATOR_AAAAAAB() {
            return this.publicExponent;
        }
        public BigInteger __BB_OBFUSCATOR_ABB() {
            return this.publicExponent;
        }
        public BigInteger __BB_OBFUSCATOR_BABAAB() {
            return this.publicExponent;
        }
        public BigInteger __BB_OBFUSCATOR_ABBABB() {
            return this.publicExponent;
        }
        /// <summary>
        /// Combines the two field hashes with XOR. Int32.GetHashCode returns the integer itself, so
        /// for certainty 80 the result is 80 ^ publicExponent.GetHashCode(). Because it reads the
        /// same two fields that Equals compares, equal instances get equal hash codes, which keeps
        /// them consistent as dictionary or set keys. Different pairs can still collide, as with
        /// any hash.
        /// </summary>
        public override int GetHashCode() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public virtual bool __BB_OBFUSCATOR_ABBAAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_BBBB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public virtual int __BB_OBFUSCATOR_BAAAAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_BBBABB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public bool __BB_OBFUSCATOR_BAAAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Read-only, because the value is fixed at construction.
        /// </summary>
        public int Certainty {
            get {
                return this.certainty;
            }
        }
        public BigInteger __BB_OBFUSCATOR_AABBBB() {
            return this.publicExponent;
        }
        public BigInteger __BB_OBFUSCATOR_ABAB() {
            return this.publicExponent;
        }
        public int __BB_OBFUSCATOR_AABAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        /// <summary>
        /// Returns the certainty without any transformation.
        /// </summary>
        public int __BB_OBFUSCATOR_AAAB() {
            return this.certainty;
        }
        public bool __BB_OBFUSCATOR_BAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_AAAAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Returns the exponent given to the constructor. Callers receive the same BigInteger
        /// instance the field holds, because nothing here creates a new one.
        /// </summary>
        public BigInteger PublicExponent {
            get {
                return this.publicExponent;
            }
        }
        /// <summary>
        /// Two instances are equal when their certainty and public exponent match. The random
        /// source and strength are not part of the comparison.
        /// </summary>
        public override bool Equals(object obj) {
            // The as cast yields null both for a null argument and for an object of another type,
            // so one check returns false in both cases. A subclass instance passes the cast and is
            // compared on the same two fields.
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            // Certainty is compared first, and && short-circuits, so the BigInteger comparison
            // runs only when the integers agree. For example, exponent 65537 on both sides with
            // certainty 80 versus 100 gives false after the first test. With certainty 80 on both
            // sides, it falls through to publicExponent.Equals.
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Plain certainty getter, the same value as the Certainty property.
        /// </summary>
        public int __BB_OBFUSCATOR_AAABB() {
            return this.certainty;
        }
        public int __BB_OBFUSCATOR_ABBBBB() {
            return this.certainty;
        }
        public bool __BB_OBFUSCATOR_ABABB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        public bool __BB_OBFUSCATOR_AAABAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        public int __BB_OBFUSCATOR_ABBBB() {
            return this.certainty;
        }
        /// <summary>
        /// Returns the same value as GetHashCode for this instance.
        /// </summary>
        public int __BB_OBFUSCATOR_BAAABB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public int __BB_OBFUSCATOR_AAABBB() {
            return this.certainty;
        }
        public int __BB_OBFUSCATOR_BBABB() {
            return this.certainty;
        }
        public bool __BB_OBFUSCATOR_ABAABB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return true;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Same null handling and field comparison as the Equals override, returning false for a
        /// null or foreign argument.
        /// </summary>
        public bool __BB_OBFUSCATOR_BBAAB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty == other.certainty && this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Computes the XOR of the certainty hash and the exponent hash, matching GetHashCode.
        /// </summary>
        public int __BB_OBFUSCATOR_AABAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        public bool __BB_OBFUSCATOR_AABBB(object obj) {
            RsaKeyGenerationParameters other = obj as RsaKeyGenerationParameters;
            if (other == null) {
                return false;
            }
            return this.certainty != other.certainty || this.publicExponent.Equals(other.publicExponent);
        }
        /// <summary>
        /// Same hash expression as GetHashCode, so it is equal for any two instances that Equals
        /// reports as equal.
        /// </summary>
        public int __BB_OBFUSCATOR_BAABAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
        /// <summary>
        /// Gives the same value as GetHashCode. For certainty 0, the result reduces to
        /// publicExponent.GetHashCode(), because 0 XOR x is x.
        /// </summary>
        public int __BB_OBFUSCATOR_BAAAB() {
            return this.certainty.GetHashCode() ^ this.publicExponent.GetHashCode();
        }
    } 
}
