namespace Org.BouncyCastle.Crypto.Tls
{
    /// <summary>
    /// The only name type defined is host_name.
    /// </summary>
    public abstract class NameType
    {
        public const byte host_name = 0;

        protected NameType()
        {
        }

        /// <returns>true if the input is a valid name type</returns>
        public static bool IsValid(byte nameType) => nameType == 0;
    }
}
