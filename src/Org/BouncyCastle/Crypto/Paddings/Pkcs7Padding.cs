using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Paddings
{
    /// <summary>
    /// A padder that adds Pkcs7/Pkcs5 padding to a block.
    /// </summary>
    public class Pkcs7Padding
        : IBlockCipherPadding
    {
        public Pkcs7Padding() {
        }

        /// <returns>the number of pad bytes present in the block.</returns>
        /// <exception cref="InvalidCipherTextException">if the padding is badly formed or invalid.</exception>
        public int PadCount(byte[] A) {
            byte a = A[A.Length - 1];
            int b = a;

            // A count of zero or beyond the block length cannot come from AddPadding, so reject it
            // before indexing.
            if (b < 1 || b > A.Length)
            {
                throw new InvalidCipherTextException("pad block corrupted");
            }

            // The last byte already matches itself, so checking starts one earlier; all b trailing
            // bytes must equal b.
            for (int d = 2; d <= b; d++)
            {
                if (A[A.Length - d] != a)
                {
                    throw new InvalidCipherTextException("pad block corrupted");
                }
            }

            return b;
        }

        public string PaddingName {
            get { return "PKCS7"; }
        }

        /// <summary>
        /// Add the pad bytes to the passed in block, returning the
        /// number of bytes added.
        /// </summary>
        /// <param name="in">The block to pad.</param>
        /// <param name="inOff">The offset in the block to add padding at.</param>
        /// <returns>The number of bytes added.</returns>
        public int AddPadding(byte[] A, int B) {
            // Each pad byte holds the count: a 16-byte block padded from offset 10 gets six bytes
            // of value 6.
            byte a = (byte)(A.Length - B);

            while (B < A.Length)
            {
                A[B] = a;
                B++;
            }

            return a;
        }

        public void Init(SecureRandom A) {
        }
    }
}
