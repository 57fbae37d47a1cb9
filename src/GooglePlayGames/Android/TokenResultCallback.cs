/*
 * Forwards a TokenResult to a C# delegate taking one int and three strings. The constructor stores
 * the delegate; OnResult, the base override, reads the status code, auth code, email and ID token
 * from the result and invokes the delegate once with them in that order. Many other public void
 * methods repeat that pattern with other combinations of TokenResult getters, and every
 * string-returning method returns this object's ToString. Each void method checks the delegate for
 * null first, so with no delegate it returns without calling into the result.
 */
using Com.Google.Android.Gms.Common.Api;
using Google.Developers;
using System;
using UnityEngine;



namespace GooglePlayGames.Android {
    /// <summary>
    /// The type argument fixes OnResult's parameter as TokenResult, so the handlers call the
    /// wrapper's getters directly with no conversion.
    /// </summary>
    internal class TokenResultCallback : ResultCallbackProxy<TokenResult> {
        /// <summary>
        /// Assigned only in the constructor and may be null; each void handler below tests it
        /// first.
        /// </summary>
        private Action<int, string, string, string> callback;

        /// <summary>
        /// C# evaluates arguments left to right, so the Java calls run in slot order: getStatusCode
        /// first, then three other string getters.
        /// </summary>
        public void __BB_OBFUSCATOR_BBBBBB(TokenResult result){
            if(this.callback != null){
                this.callback(result.getStatusCode(), result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_BABAAB(), result.__BB_OBFUSCATOR_BBBB());
            }
        }

        public string __BB_OBFUSCATOR_BAAAAB(){
        	// Returns the C# ToString of this proxy rather than anything read from a TokenResult.
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABAAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_ABBB(TokenResult result){
            // Same guard as OnResult, but the first slot comes from an int getter other than
            // getStatusCode, and the three strings come from other getters too.
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_AABAB(), result.__BB_OBFUSCATOR_AAABB());
            }
        }

        public void __BB_OBFUSCATOR_BBBAB(TokenResult result){
            if(this.callback != null){
                // None of the four values come from the named getters; the first is an int read
                // with an empty argument array.
                this.callback(result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_ABBB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public string __BB_OBFUSCATOR_BBBBB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BBAABB(TokenResult result){
            if(this.callback != null){
                // Its first getter passes a one-element null argument array, so that Java call
                // receives one null argument.
                this.callback(result.__BB_OBFUSCATOR_AABAAB(), result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_BABAAB(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public void __BB_OBFUSCATOR_BABBAB(TokenResult result){
            if(this.callback != null){
                // The third slot is a string getter whose InvokeCall takes no arguments; the
                // fourth passes one null argument.
                this.callback(result.__BB_OBFUSCATOR_ABAAAB(), result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public string __BB_OBFUSCATOR_AAAAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAAB(TokenResult result){
            if(this.callback != null){
                // Shares its first two slots with OnResult, status code then auth code, but fills
                // the last two from other string getters.
                this.callback(result.getStatusCode(), result.getAuthCode(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public string __BB_OBFUSCATOR_BABBB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_AAB(TokenResult result){
            if(this.callback != null){
                // The auth code is the only named getter used; the int comes from a getter other
                // than getStatusCode.
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.getAuthCode(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_ABAB());
            }
        }

        public string __BB_OBFUSCATOR_BABAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABAAAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_AAABAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_AAABBB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_AABAB(), result.__BB_OBFUSCATOR_AAAB());
            }
        }

        public string __BB_OBFUSCATOR_AABB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BBAAAB(TokenResult result){
            if(this.callback != null){
                // Its first three getters match the next handler's; only the fourth differs
                // between the two.
                this.callback(result.getStatusCode(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_ABB(), result.__BB_OBFUSCATOR_ABAB());
            }
        }

        public string __BB_OBFUSCATOR_ABBAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAABAB(TokenResult result){
            if(this.callback != null){
                this.callback(result.getStatusCode(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_ABB(), result.__BB_OBFUSCATOR_AABB());
            }
        }

        public string __BB_OBFUSCATOR_AAABB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBABAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBAAAAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BBB(TokenResult result){
            // Like an earlier handler, its last two slots read the same pair of string getters,
            // while the first two differ.
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABAAAB(), result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_ABBB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public void __BB_OBFUSCATOR_AAAAAB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public override string toString(){
        	// Java-style lowercase toString override; it returns this object's C# ToString, as the
        	// other string-returning methods here do.
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABBBB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBBABB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_AABAAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BABAAB(){
        	return this.ToString();
        }

        public override void OnResult(TokenResult result){
            // The one handler whose getters are all named: status code, auth code, email and ID
            // token, in that order. Example: with a non-null callback the four getters each make
            // one InvokeCall, in that order, and then the delegate runs once; with a null callback
            // none of them run.
            if(this.callback != null){
                this.callback(result.getStatusCode(), result.getAuthCode(), result.getEmail(), result.getIdToken());
            }
        }

        public string __BB_OBFUSCATOR_ABBAAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABABBB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAAAAAB(TokenResult result){
            if(this.callback != null){
                // Email is the only named getter here, in the third slot as in OnResult.
                this.callback(result.__BB_OBFUSCATOR_ABBAAB(), result.__BB_OBFUSCATOR_BABB(), result.getEmail(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public string __BB_OBFUSCATOR_BBBAAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BBABB(TokenResult result){
            if(this.callback != null){
                // Reads the same four getters in the same order as another handler further down,
                // so both make the same four calls in the same order.
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_BBABB(), result.getEmail(), result.__BB_OBFUSCATOR_AAABB());
            }
        }

        public string __BB_OBFUSCATOR_AABABB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAABB(TokenResult result){
            if(this.callback != null){
                // Differs from OnResult only in the third slot, which comes from a string getter
                // with no arguments instead of getEmail.
                this.callback(result.getStatusCode(), result.getAuthCode(), result.__BB_OBFUSCATOR_AAAAAB(), result.getIdToken());
            }
        }

        public void __BB_OBFUSCATOR_BBABBB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABAAB(), result.__BB_OBFUSCATOR_BABB(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public void __BB_OBFUSCATOR_BAAABB(TokenResult result){
            if(this.callback != null){
                // Status code first and email third, as in OnResult, with the other two slots from
                // string getters that each pass one null argument.
                this.callback(result.getStatusCode(), result.__BB_OBFUSCATOR_ABABB(), result.getEmail(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public void __BB_OBFUSCATOR_ABAAAAB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABAAB(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_AAAB());
            }
        }

        public void __BB_OBFUSCATOR_AABAB(TokenResult result){
            if(this.callback != null){
                // The ID token stays in the last slot as in OnResult; the other three values come
                // from other getters.
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_BBBAB(), result.__BB_OBFUSCATOR_BABAAB(), result.getIdToken());
            }
        }

        public void __BB_OBFUSCATOR_AAAAAAB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABAAB(), result.__BB_OBFUSCATOR_BABB(), result.getEmail(), result.__BB_OBFUSCATOR_ABAB());
            }
        }

        public void __BB_OBFUSCATOR_ABBABB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_BBBB());
            }
        }

        public void __BB_OBFUSCATOR_BABBBB(TokenResult result){
            if(this.callback != null){
                // Shares its first three getters with two other handlers and differs only in the
                // fourth string.
                this.callback(result.getStatusCode(), result.getAuthCode(), result.__BB_OBFUSCATOR_AAAAAB(), result.__BB_OBFUSCATOR_AAAB());
            }
        }

        public void __BB_OBFUSCATOR_AABBB(TokenResult result){
            if(this.callback != null){
                // Auth code second as in OnResult; the int comes from a getter that passes one
                // null argument.
                this.callback(result.__BB_OBFUSCATOR_AABAAB(), result.getAuthCode(), result.__BB_OBFUSCATOR_BABAAB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public void __BB_OBFUSCATOR_ABBBBB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABBAAB(), result.__BB_OBFUSCATOR_BABB(), result.__BB_OBFUSCATOR_BABAAB(), result.__BB_OBFUSCATOR_AAABB());
            }
        }

        public string __BB_OBFUSCATOR_BABABB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBBB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAAAB(TokenResult result){
            if(this.callback != null){
                // No named getter is used; the int comes from a getter with an empty argument
                // array.
                this.callback(result.__BB_OBFUSCATOR_ABAAAB(), result.__BB_OBFUSCATOR_BBABB(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }

        public string __BB_OBFUSCATOR_ABABAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BAB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_BBABB(), result.getEmail(), result.__BB_OBFUSCATOR_AAABB());
            }
        }

        public string __BB_OBFUSCATOR_AABBAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_ABBBAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_BBAAB(TokenResult result){
            if(this.callback != null){
                // The third value comes from a TokenResult string getter called with an empty
                // argument array.
                this.callback(result.__BB_OBFUSCATOR_BAAB(), result.__BB_OBFUSCATOR_BABB(), result.__BB_OBFUSCATOR_BBB(), result.__BB_OBFUSCATOR_AAABB());
            }
        }

        public string __BB_OBFUSCATOR_ABAABB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_ABABB(TokenResult result){
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_BBBBB(), result.__BB_OBFUSCATOR_AABBB(), result.__BB_OBFUSCATOR_BABAAB(), result.__BB_OBFUSCATOR_BAABB());
            }
        }

        public string __BB_OBFUSCATOR_AAAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_AABBBB(){
        	return this.ToString();
        }

        public TokenResultCallback(Action<int, string, string, string> callback){
            // Stores the delegate without a check, so passing null yields a callback object whose
            // handlers do nothing.
            this.callback = callback;
        }

        public string __BB_OBFUSCATOR_BB(){
            // Like the other string methods, it returns this proxy's ToString and takes no result.
            return this.ToString();
        }

        public void __BB_OBFUSCATOR_BABB(TokenResult result){
            // Its first two getters each pass one null argument; the last two pass none.
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_AABAAB(), result.__BB_OBFUSCATOR_ABABB(), result.__BB_OBFUSCATOR_BBB(), result.__BB_OBFUSCATOR_AAAB());
            }
        }
        public string __BB_OBFUSCATOR_AAAABB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BAABBB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_BBBBAB(){
        	return this.ToString();
        }

        public string __BB_OBFUSCATOR_AABAAAB(){
        	return this.ToString();
        }

        public void __BB_OBFUSCATOR_ABAB(TokenResult result){
            // Last handler: auth code second as in OnResult, with an int getter that passes no
            // arguments first and two other string getters after.
            if(this.callback != null){
                this.callback(result.__BB_OBFUSCATOR_ABAAB(), result.getAuthCode(), result.__BB_OBFUSCATOR_BBAB(), result.__BB_OBFUSCATOR_BBAAB());
            }
        }
    }
}
