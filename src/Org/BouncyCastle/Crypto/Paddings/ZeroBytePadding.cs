/*
 * Pads by zero-filling from the offset and counts padding as the run of trailing zero bytes.
 */
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Paddings
{
	public class ZeroBytePadding : IBlockCipherPadding
	{
		public int AddPadding(byte[] A, int B)
		{
			int a = A.Length - B;
			for (; B < A.Length; B++)
			{
				A[B] = 0;
			}
			return a;
		}

		public void Init(Org.BouncyCastle.Security.SecureRandom A)
		{
		}

		public string PaddingName
		{
			get
			{
				return "ZeroBytePadding";
			}
		}

		public int PadCount(byte[] A)
		{
			int a = A.Length;
			// Trailing zero data bytes are counted as padding, and an all-zero block returns its
			// full length.
			for (; a > 0; a--)
			{
				if (A[a - 1] != 0)
				{
					break;
				}
			}
			return A.Length - a;
		}
	}
}
