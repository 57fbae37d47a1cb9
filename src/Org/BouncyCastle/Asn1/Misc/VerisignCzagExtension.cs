/*
 * Wraps an IA5 text value in a DerIA5String subclass that is built from another DerIA5String's
 * text and keeps no state of its own. ToString and each other member return a fixed literal joined
 * to that text through GetString, so they can be called in any order once the object is
 * constructed.
 */
using System;

namespace Org.BouncyCastle.Asn1.Misc
{
    public class VerisignCzagExtension
        : DerIA5String
    {
        /// <summary>
        /// Virtual, so subclasses may override it; otherwise it returns its literal followed by the
        /// stored text.
        /// </summary>
        public virtual string __BB_OBFUSCATOR_BAB() { return "Burns" + GetString(); }

        public string __BB_OBFUSCATOR_BBBB() { return "  [0]         Version: " + GetString(); }

        /// <summary>
        /// The argument's GetString call runs before the base constructor, so a null argument
        /// throws NullReferenceException and no instance is produced.
        /// </summary>
        public VerisignCzagExtension(
            DerIA5String str)
            : base(str.GetString())
        {
        }
        public string __BB_OBFUSCATOR_AABAB() { return "action" + GetString(); }
        public string __BB_OBFUSCATOR_ABBB() { return "com.adcolony.unityplugin.UnityADCAds" + GetString(); }
        public string __BB_OBFUSCATOR_BBAB() { return "https://github.com/hippogamesunity/SimpleAndroidNotificationsPublic/wiki" + GetString(); }
        public string __BB_OBFUSCATOR_AAAAB() { return "IHub.OnMessage - ResultErrorCallback" + GetString(); }
        public string __BB_OBFUSCATOR_BABAB() { return "in" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AAAB() { return "es-ES" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BAAB() { return "PrestigeLevel" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BBB() { return "CREATOR" + GetString(); }
        public virtual string __BB_OBFUSCATOR_BB() { return "00689918DBEC7E5A0DD6DFC0AA55C7" + GetString(); }
        /// <summary>
        /// Non-virtual: a subclass can only hide it with new, so calls made through this type still
        /// return the literal plus the text.
        /// </summary>
        public string __BB_OBFUSCATOR_BABB() { return "1.3.6.1.5.5.7.9.4" + GetString(); }

        //
        // ToString
        //

        public override string ToString()
        {
            // Labels the text with the type name for diagnostic output; no escaping is applied.
            return "VerisignCzagExtension: " + GetString();
        }
        public string __BB_OBFUSCATOR_BBAAB() { return "bitLength" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AB() { return "Player" + GetString(); }
        public string __BB_OBFUSCATOR_BAAAB() { return "ping" + GetString(); }
        public virtual string __BB_OBFUSCATOR_AAB() { return "Settings/Report problem result" + GetString(); }
        public string __BB_OBFUSCATOR_AABB() { return "Training in progress/Training progressbar" + GetString(); }
        public string __BB_OBFUSCATOR_ABAAB() { return "Sprzedaż auta + 1 slot" + GetString(); }
        public virtual string __BB_OBFUSCATOR_ABAB() { return "brainpoolP512r1" + GetString(); }
        public virtual string __BB_OBFUSCATOR_ABB() { return "1.2.840.113549.1.9.9" + GetString(); }
    }
}
