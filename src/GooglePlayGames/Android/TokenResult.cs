/*
 * Wraps a Java result object held by pointer and exposes its values to C# through calls on that
 * object. Each method calls the inherited InvokeCall with a method name, a signature string and an
 * argument array, and returns the result as an int, a string or a pointer. Methods returning
 * Status hand that pointer to a new Status wrapper. getStatusCode, getStatus, getEmail, getIdToken
 * and getAuthCode use standard JNI signatures; the other methods pass the literal strings shown,
 * some with an empty argument array and some with a one-element array holding null.
 */
using Com.Google.Android.Gms.Common.Api;
using Google.Developers;

using GooglePlayGames.OurUtils;
using System;
using UnityEngine;




namespace GooglePlayGames.Android {
    /// <summary>
    /// Built only from an existing pointer, which the JavaObjWrapper base keeps for every
    /// InvokeCall below; the class declares no fields of its own.
    /// </summary>
    internal class TokenResult : JavaObjWrapper, Result {
        
        /// <summary>
        /// Takes no arguments and hands the two literal strings to InvokeCall as method name and
        /// signature, returning its result as a string.
        /// </summary>
        public string __BB_OBFUSCATOR_AAAAAB() {
            return this.InvokeCall<string>("Participant not found in turn-based match: ", "-b3fb3400dec5c4adceb8655c" , new object[0]);
        }

        public int getStatusCode() {
            return this.InvokeCall<int>("getStatusCode", "()I", new object[0]);
        }

        public Status __BB_OBFUSCATOR_BAAAB() {
            // The one-element array is not empty: its single element is null, so InvokeCall gets
            // one null argument rather than none.
            IntPtr obj_status = this.InvokeCall<IntPtr>("Load", "[ln]", new object[1]);
            // Whatever pointer InvokeCall returns is handed on as is; reading the status is left
            // to the Status wrapper.
            return new Status(obj_status);
        }

        public string __BB_OBFUSCATOR_BBAAB() {
            return this.InvokeCall<string>("Każde stanowisko ma indywidualny surowiec, który jest potrzebny do rozwinięcia półproduktu - pamiętaj, aby nigdy ich nie zabrakło.", "Not set for unwrapping", new object[1]);
        }

        public string __BB_OBFUSCATOR_BBBB() {
            return this.InvokeCall<string>("Raw materials/Panel container", "GetRootCacheFolder", new object[0]);
        }

        public string __BB_OBFUSCATOR_AAABB() {
            return this.InvokeCall<string>("-1%", " or ", new object[1]);
        }

        public Status getStatus() {
            // The return type in this signature is com.google.android.gms.common.api.Status, so
            // the call yields a Java object reference that is wrapped rather than read here.
            IntPtr obj_status = this.InvokeCall<IntPtr>("getStatus", "()Lcom/google/android/gms/common/api/Status;", new object[0]);
            return new Status(obj_status);
        }

        public Status __BB_OBFUSCATOR_BAAAAB() {
            IntPtr obj_status = this.InvokeCall<IntPtr>("wzrostWartosciPojazdow", "reconnect_failed", new object[0]);
            return new Status(obj_status);
        }

        public int __BB_OBFUSCATOR_AABAAB() {
            return this.InvokeCall<int>("CessationOfOperation", "await", new object[1]);
        }

        public string __BB_OBFUSCATOR_AABB() {
            return this.InvokeCall<string>("Unknown visibility: ", "certificate_unobtainable", new object[1]);
        }

        public int __BB_OBFUSCATOR_ABAAAB() {
            return this.InvokeCall<int>("1.2.840.113549.1.7.6", "/X9.31", new object[0]);
        }

        public string __BB_OBFUSCATOR_ABABB() {
            return this.InvokeCall<string>("wss", "255705fa2a306654b1f4cb03d6a750a30c250102d4988717d9ba15ab6d3e", new object[1]);
        }

        public string getEmail() {
            // ()Ljava/lang/String; is a no-argument method returning java.lang.String, read back
            // as a C# string; OnResult passes it as the third callback value.
            return this.InvokeCall<string>("getEmail", "()Ljava/lang/String;", new object[0]);
        }

        public string __BB_OBFUSCATOR_ABBB() {
            return this.InvokeCall<string>("Szybsza budowa budynków", "EventSource", new object[0]);
        }

        public string __BB_OBFUSCATOR_BBAB() {
            return this.InvokeCall<string>("object not Asn1Encodable", "Carlos", new object[1]);
        }

        public int __BB_OBFUSCATOR_BBBBB() {
            return this.InvokeCall<int>("modulus", "1279221", new object[0]);
        }

        public string __BB_OBFUSCATOR_BBBAB() {
            return this.InvokeCall<string>("CameraFade", "CallCallback", new object[0]);
        }

        public string __BB_OBFUSCATOR_BABB() {
            return this.InvokeCall<string>("fr", "Chinese/Hong Kong", new object[1]);
        }

        public int __BB_OBFUSCATOR_BAAB() {
            return this.InvokeCall<int>("()Z", "waypoint", new object[0]);
        }

        public int __BB_OBFUSCATOR_ABBAAB() {
            return this.InvokeCall<int>("1.2.840.113549.1.9.16.2.14", "M", new object[0]);
        }

        /// <summary>
        /// The only constructor; it forwards the raw pointer to the base so the getters can call
        /// into that Java object.
        /// </summary>
        public TokenResult(IntPtr ptr) : base(ptr){}

        public string __BB_OBFUSCATOR_BBB() {
            return this.InvokeCall<string>("isb_Game", "L", new object[0]);
        }

        public string __BB_OBFUSCATOR_ABAB() {
            return this.InvokeCall<string>("IV must be no more than 15 bytes", "VMPCMAC", new object[0]);
        }

        public string __BB_OBFUSCATOR_AABAB() {
            return this.InvokeCall<string>("nonce must have length from 7 to 13 octets", "upgrades", new object[0]);
        }

        public string __BB_OBFUSCATOR_AAAB() {
            return this.InvokeCall<string>("post_popup", "parameters", new object[0]);
        }

        public string __BB_OBFUSCATOR_BBABB() {
            return this.InvokeCall<string>("Niższe ceny surowców o: /1/", "Production/All cars", new object[1]);
        }

        public string getIdToken() {
            // Same no-argument string signature as getEmail; OnResult passes this value last.
            return this.InvokeCall<string>("getIdToken", "()Ljava/lang/String;", new object[0]);
        }

        public Status __BB_OBFUSCATOR_BABBB() {
            IntPtr obj_status = this.InvokeCall<IntPtr>("ADCT_PINTEREST_SHARING", "Bonus do zarobków na 12h", new object[1]);
            return new Status(obj_status);
        }

        public string getAuthCode() {
            // Several TokenResultCallback handlers, OnResult among them, pass this value second,
            // right after an int.
            return this.InvokeCall<string>("getAuthCode", "()Ljava/lang/String;", new object[0]);
        }

        public Status __BB_OBFUSCATOR_ABBAB() {
            IntPtr obj_status = this.InvokeCall<IntPtr>("s", "pause", new object[0]);
            return new Status(obj_status);
        }

        public Status __BB_OBFUSCATOR_AAAAB() {
            IntPtr obj_status = this.InvokeCall<IntPtr>("DeflateStream", "Bernard", new object[0]);
            return new Status(obj_status);
        }

        public string __BB_OBFUSCATOR_ABB() {
            return this.InvokeCall<string>("{0}: {1}", "HTTPConnection", new object[0]);
        }

        public Status __BB_OBFUSCATOR_ABBBB() {
            // Like the other Status getters built with a one-element array, this passes a single
            // null argument before wrapping the returned pointer.
            IntPtr obj_status = this.InvokeCall<IntPtr>("\\", "Could not increment, no achievement with ID ", new object[1]);
            return new Status(obj_status);
        }

        public int __BB_OBFUSCATOR_ABAAB() {
            return this.InvokeCall<int>("1.2.840.113549.1.9.22.2", "English", new object[0]);
        }

        public string __BB_OBFUSCATOR_AABBB() {
            return this.InvokeCall<string>("You may not call InitializeDeflate() after calling InitializeInflate().", "\n", new object[0]);
        }

        public string __BB_OBFUSCATOR_BAABB() {
            return this.InvokeCall<string>("getAudioSessionId", "Exactly one of the field elements is null", new object[1]);
        }

        public Status __BB_OBFUSCATOR_BBAAAB() {
            IntPtr obj_status = this.InvokeCall<IntPtr>("Pashto", "pl", new object[1]);
            return new Status(obj_status);
        }

        public string __BB_OBFUSCATOR_BABAAB() {
            return this.InvokeCall<string>("-KoniecBadania", "RIPEMD256WITHRSA", new object[1]);
        }

        public Status __BB_OBFUSCATOR_BABAB() {
            // The Status getters other than getStatus differ only in their literals and argument
            // count; this one passes a single null argument.
            IntPtr obj_status = this.InvokeCall<IntPtr>("ADCT_VINE_SHARING", "07B6882CAAEFA84F9554FF8428BD88E246D2782AE2", new object[1]);
            return new Status(obj_status);
        }
    }
}
