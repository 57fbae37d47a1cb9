// Stands in for the Google Play Games plug-in's ResultCallbackProxy<R> (its Java bridge is not in
// the tree), the base of the in-tree TokenResultCallback. It is compiled into the game's assembly,
// not into Stubs, because it derives from the in-tree JavaInterfaceProxy.
namespace Com.Google.Android.Gms.Common.Api
{
    public abstract class ResultCallbackProxy<R> : global::Google.Developers.JavaInterfaceProxy where R : Result
    {
        private const string CLASS_NAME = "com/google/android/gms/common/api/ResultCallback";

        public ResultCallbackProxy() : base(CLASS_NAME)
        {
        }

        /// <summary>Called with the result of the call this callback waits for.</summary>
        public abstract void OnResult(R arg_Result_1);

        public virtual string toString()
        {
            return this.ToString();
        }
    }
}
